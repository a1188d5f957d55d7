using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// Это скрипт описания карточки (игровой элемент)
public class CardScript : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    public bool IsActive = true;                                                // Данная карточка активна к использованию (хватает приказов)
    public GameObject ContentCard;                                              // Содержимое карточки (компоненты)
    public GameObject TargetGraphic;
    private CardInfo CardData;                                                  // Данные карточки, которые содержат инф-ю об активн. объекте в мире
    public int IDOfContainerOfCards = 0;                                        // Индекс ячейки карточки в хранилище карточек
    public int Cost = 0;                                                        // Стоимость карточки (в ходах или тактах)
    private bool _isAlreadyUsed = false;                                        // Использовалась ли ранее данная карточка
    public bool IsDragged = false;                                              // Данную карточку перетягивают
    public Vector2 _startPosition = Vector2.zero;                               // Стартовая позиция карточки
    private GameObject _lastPlatformWithOverCard = null;                        // Последняя платформа, с наведённой на нее копией перетягиваемой карточки        
    private Vector2 _hidePosition = Vector2.zero;
    private Vector2 _hideFullPosition = Vector2.zero;
    private float _distance = 0;
    private Vector2 _onPointerDownPosition = Vector2.zero;
    private bool _isFocused = false;

    // Start is called before the first frame update
    private void Start ()
    {
        // The handler runs once with the current count before subscribing, so the card is dimmed
        // correctly from its first frame. CardData is read here, so InitializeCard has to run
        // before Start.
        OnNumberOfMovementsChange(PlayerManager.Instance.NumberOfMovements);
        PlayerManager.Instance.OnNumberOfMovementsChange += OnNumberOfMovementsChange;
        UpdateVariableOfPositions();
    }

    // Update is called once per frame
    private void Update ()
    {
        if (IsDragged)
        {
            // Without a touch, as with a mouse, the mouse position stands in for the pointer.
            Vector2 pointer = Input.touchCount > 0 ? Input.GetTouch(0).position : (Vector2)Input.mousePosition;

            // Переместить карточку в указанные координаты
            GetComponent<RectTransform>().position = Vector2.MoveTowards(GetComponent<RectTransform>().position, new Vector2(pointer.x - UIManager.Instance.ScaleOfCanvas.x * (GetComponent<RectTransform>().sizeDelta.x / 2), pointer.y - UIManager.Instance.ScaleOfCanvas.y * (GetComponent<RectTransform>().sizeDelta.y / 2)), 3000 * Time.deltaTime);
            return;
        }

        if (_isFocused)
        {
            // The speed is _distance / 0.4 per second, so the card reaches the centre in about 0.4
            // s from any start. For example, 800 px away gives 2000 px/s.
            GetComponent<RectTransform>().position = Vector3.MoveTowards(GetComponent<RectTransform>().position, new Vector3(Screen.width / 2, Screen.height / 2), _distance / 0.4f * Time.deltaTime);
        }
        else if (CardsManager.Instance.AllCardsAreHide)
        {
            // Убрать все карточки за пределы экрана (кроме той, что над ней выполнили операции), одну на одну
            if (GetComponent<RectTransform>().position != (Vector3)_hidePosition)
                GetComponent<RectTransform>().position = Vector3.MoveTowards(GetComponent<RectTransform>().position, _hidePosition, 600 * Time.deltaTime);
        }
        else if (CardsManager.Instance.AllCardsAreFullHide)
        {
            // Полное скрытие карточек
            if (GetComponent<RectTransform>().position != (Vector3)_hideFullPosition)
                GetComponent<RectTransform>().position = Vector3.MoveTowards(GetComponent<RectTransform>().position, _hideFullPosition, 600 * Time.deltaTime);
        }
        else if (GetComponent<RectTransform>().position != (Vector3)_startPosition)
        {
            // Вернуть карточку в начальную позицию
            GetComponent<RectTransform>().position = Vector3.MoveTowards(GetComponent<RectTransform>().position, _startPosition, 1000 * Time.deltaTime);
        }
    }

    //------------------
    // Основные функции
    //------------------
    

    /*
    Инициализация карточки (внешний вид, отображаемая инф-я)
    */
    public void InitializeCard (CardInfo cardinfo)
    {
        CardData = cardinfo;

        // Изменить изображение карточки
        GetComponentsInChildren<Image>()[1].sprite = DataManager.Instance.ImagesOfCards[cardinfo.ID_Structure];

        // Изменить текстовые поля
        GetComponentsInChildren<Text>()[0].text = LanguageManager.Instance.GetTranslate(cardinfo.Title);
        // The Text indices follow hierarchy order: title, description, strength, cost. Reordering
        // children changes which field each value lands in.
        GetComponentsInChildren<Text>()[1].text = LanguageManager.Instance.GetTranslate(cardinfo.Description);
        GetComponentsInChildren<Text>()[2].text = cardinfo.Strength.ToString();
        GetComponentsInChildren<Text>()[3].text = cardinfo.ConstructionCost.ToString();
    }
    /*
    Изменение количества ходов
    */
    void OnNumberOfMovementsChange(int numberOfMovements)
    {
        // Having exactly the cost makes the card available.
        if (numberOfMovements >= CardData.ConstructionCost) SetAvailableCard(true);
        else SetAvailableCard(false);
    }
    /*
    Расчёт доступности карточки
    */
    void SetAvailableCard(bool isAvailable)
    {
        if (isAvailable)
        {
            IsActive = true;
            // Изменяем прозрачность на непрозрачную
            GetComponentInChildren<Image>().color = Color.white;
        }
        else
        {
            IsActive = false;
            // Изменяем прозразрачность на прозрачную
            GetComponentInChildren<Image>().color = new Color32(100, 100, 100, 255);
        }
    }
    /*
    Обновить переменные позиций
    */
    public void UpdateVariableOfPositions()
    {
        // Cards line up by slot index, one scaled card width apart. With scale 1.5, slot 2 and
        // width 200, x = 600 and y = -30. Height 300 then puts _hidePosition at y = -30 - 333 =
        // -363 and _hideFullPosition at y = -30 - 495 = -525.
        _startPosition = new Vector2(UIManager.Instance.ScaleOfCanvas.x * IDOfContainerOfCards * GetComponent<RectTransform>().sizeDelta.x, -30);
        _hidePosition = _startPosition - new Vector2(0, UIManager.Instance.ScaleOfCanvas.y * GetComponent<RectTransform>().sizeDelta.y * 0.74f);
        _hideFullPosition = _startPosition - new Vector2(0, UIManager.Instance.ScaleOfCanvas.y * GetComponent<RectTransform>().sizeDelta.y * 1.1f);
    }

    //--------------------
    // Интерфейсы событий
    //--------------------

    /*
    Событие начала перетягивания объекта
    */
    public void OnBeginDrag (PointerEventData eventData)
    {
        // IsDragged is set only here, and OnDrag and OnEndDrag both require it. A drag started
        // when the card was unusable or it was not my turn does nothing.
        if (IsActive && !_isFocused && !_isAlreadyUsed && WhoseMovementManager.Instance.WhoseIsMovement == WhoseMovementManager.WhoseMovement.Player)
        {
            // Активно, готово к использованию и не использовалось ранее
            IsDragged = true;
            // Делаем невидимыми всех остальных
            UIManager.Instance.ChangeVisibilityOthersWithOut(false, IDOfContainerOfCards);
            // The camera stays locked for the whole drag and is released in OnEndDrag.
            CameraManager.Instance.CameraIsLocked = true;
        }
    }
    /*
    Событие перетягивания объекта
    */
    public void OnDrag (PointerEventData eventData)
    {
        if (IsActive && !_isFocused && !_isAlreadyUsed && IsDragged)
        {
            // Скрываем полоску замены
            UIManager.Instance.ChangeVisibilityBar_Replace(false);

            // Подсвечиваем ближайшую платформу приказами в случае нахождения карточки над платформой
            Ray ray = Camera.main.ScreenPointToRay(new Vector3(eventData.position.x, eventData.position.y, 0));
            if (Physics.Raycast(ray, out RaycastHit hit, 100) && hit.collider.transform.gameObject.tag == "Platform")
            {
                SetVisibility(false);
                TargetGraphic.SetActive(true);

                GameObject platform = null;

                // Выполнить подсветку платформы, соответствующей требования события
                if (hit.collider.transform.gameObject.GetComponent<IOwnerShip>().IsEnemyObject == CardData.IsForEnemyPlatform)
                {
                    // Проверяем владельца платформы и свойства карточки
                    platform = hit.collider.transform.gameObject;
                    platform.GetComponent<Animator>().SetBool("CardOver", true);
                }

                // Снимаем подсветку с предыдущей платформы
                if (_lastPlatformWithOverCard != null && _lastPlatformWithOverCard != platform)
                    _lastPlatformWithOverCard.GetComponent<Animator>().SetBool("CardOver", false);

                // platform stays null over a platform of the wrong owner, so none stays recorded as
                // highlighted.
                _lastPlatformWithOverCard = platform;
            }
            else
            {
                SetVisibility(true);
                TargetGraphic.SetActive(false);

                // Снимаем подсветку с предыдущей платформы
                if (_lastPlatformWithOverCard != null)
                {
                    _lastPlatformWithOverCard.GetComponent<Animator>().SetBool("CardOver", false);
                    _lastPlatformWithOverCard.GetComponent<Animator>().SetBool("IsAvailableAsTarget", false);
                }
            }
        }
    }
    /*
    Событие окончания перетягивания объекта
    */
    public void OnEndDrag (PointerEventData eventData)
    {
        if (IsActive && !_isFocused && !_isAlreadyUsed && IsDragged)
        {
            // This restores the other cards that OnBeginDrag made invisible.
            UIManager.Instance.ChangeVisibilityOthersWithOut(true, IDOfContainerOfCards);
            IsDragged = false;
            CameraManager.Instance.CameraIsLocked = false;

            // Устанавливаем полоску замены в исходное положение
            UIManager.Instance.ChangeVisibilityBar_Replace(true);
            SetVisibility(true);
            TargetGraphic.SetActive(false);

            // When the drag ends without a touch, as with a mouse, the mouse position stands in
            // for the release point.
            Touch touch = new Touch();
            if (Input.touchCount > 0)
            {
                touch = Input.GetTouch(0);
            }
            else
            {
                touch.position = Input.mousePosition;
            }

            // Заменить карточку на другую при отпускании в правом нижнем углу экрана
            if (touch.position.x > Screen.width * (1f - 0.1f) && touch.position.y < Screen.height * 0.25f)
            {
                // CardWasReplaced allows one swap until it is reset. The slot is cleared before
                // the replacement card is added.
                if (!CardsManager.Instance.CardWasReplaced)
                {
                    UIManager.Instance.CardsStorage[IDOfContainerOfCards] = null;

                    CardsManager.Instance.AddRandomCard(CardData.ID_Structure);
                    CardsManager.Instance.CardWasReplaced = true;

                    RemoveCard();
                }
                else
                {
                    MessagesManager.Instance.SendToast(LanguageManager.Instance.GetTranslate("levelloader_generic_onlyoneswap"));
                }
                // A drop in the swap zone never goes on to the platform check, even when the swap
                // is refused.
                return;
            }

            Ray ray = Camera.main.ScreenPointToRay(new Vector3(eventData.position.x, eventData.position.y, 0));
            
            GameObject platform = null;

            // Проверяем на попадание в платформу
            if (Physics.Raycast(ray, out RaycastHit hit, 100) && hit.collider.transform.gameObject.tag == "Platform"
                && hit.collider.transform.gameObject.GetComponent<IOwnerShip>().IsEnemyObject == CardData.IsForEnemyPlatform)
            {
                platform = hit.collider.transform.gameObject;
                platform.GetComponent<Animator>().SetBool("CardOver", false);
                platform.GetComponent<Animator>().SetBool("IsAvailableAsTarget", false);
            }

            if (platform == null)
            {
                MessagesManager.Instance.SendToast(LanguageManager.Instance.GetTranslate("levelloader_generic_notcorrectplatform"));
                return;
            }


            // Передача приказов при записанном ранее объекте
            if (PlayerManager.Instance.NumberOfMovements - CardData.ConstructionCost >= 0)
            {
                // Выполняем создания объекта на платформе, если возможно
                if (!_isAlreadyUsed && BuildingManager.Instance.CreateObjectOnPlatform(platform, CardData, false))
                {
                   
                    // The card is marked used before anything else happens, so later drag events
                    // on it are ignored.
                    _isAlreadyUsed = true;

                    // Уменьшение приказов (стоимость карточки)
                    PlayerManager.Instance.NumberOfMovements -= CardData.ConstructionCost;

                    UIManager.Instance.CardsStorage[IDOfContainerOfCards] = null;

                    // Если ходы ещё остались, но карточек в хранилище больше нет,
                    // то передаём ход
                    if (PlayerManager.Instance.NumberOfMovements > 0 && !Array.Exists(UIManager.Instance.CardsStorage, p => p != null) && CardData.ID_Structure != 0)
                    {
                        WhoseMovementManager.Instance.SkipRoundOfPlayer();
                    }

                    // The slot was cleared above, so sorting no longer counts this card.
                    UIManager.Instance.SortCards();

                    // Вызов события использования карточки и её покидания
                    CardsManager.Instance.OnCardPlaceHandler?.Invoke(null, null);
                    RemoveCard();
                }
                else
                {
                    MessagesManager.Instance.SendToast(LanguageManager.Instance.GetTranslate("levelloader_generic_noconditions"));
                }
            }
            else
            {
                MessagesManager.Instance.SendToast(LanguageManager.Instance.GetTranslate("levelloader_generic_nopoints"));
            }
        }
    }
    /*
    Задать видимость карточки
    */
    public void SetVisibility(bool isVisible)
    {
        // Passing false fades the content to alpha 0 and true restores alpha 1. Fades last 0.2 s
        // and ignore the time scale.
        if (!isVisible)
        {
            foreach (Image image in ContentCard.GetComponentsInChildren<Image>())
                image.CrossFadeAlpha(0, 0.2f, true);
            foreach (Text text in ContentCard.GetComponentsInChildren<Text>())
                text.CrossFadeAlpha(0, 0.2f, true);
        }
        else
        {
            foreach (Image image in ContentCard.GetComponentsInChildren<Image>())
                image.CrossFadeAlpha(1f, 0.2f, true);
            foreach (Text text in ContentCard.GetComponentsInChildren<Text>())
                text.CrossFadeAlpha(1f, 0.2f, true);
        }
    }

    /////////////
    /// Сервис
    /////////////
    
    /*
    Удалить объект
    */
    public void RemoveCard ()
    {
        // This unsubscribes before Destroy so PlayerManager stops calling into a removed card. It
        // pairs with the subscription made in Start.
        PlayerManager.Instance.OnNumberOfMovementsChange -= OnNumberOfMovementsChange;

        Destroy(gameObject);
    }


    //--------------------
    // Интерфейсы событий
    //--------------------

    /*
    Событие нажатия КНПК
    */
    public void OnPointerDown(PointerEventData eventData)
    {
        GetComponent<Animator>().SetBool("IsHold", true);
        _onPointerDownPosition = eventData.position;
    }
    /*
    Событие отпускания КНПК
    */
    public void OnPointerUp(PointerEventData eventData)
    {
        GetComponent<Animator>().SetBool("IsHold", false);

        int delta = 20;
        // A tap means the pointer moved less than 20 px on each axis, with the bounds strict. A
        // press at (100,100) released at (119,81) counts, but one released at (119,80) does not.
        if (!IsDragged && eventData.position.x > _onPointerDownPosition.x - delta && eventData.position.x < _onPointerDownPosition.x + delta
                                 && eventData.position.y > _onPointerDownPosition.y - delta && eventData.position.y < _onPointerDownPosition.y + delta)
        {
            if(!_isFocused)
                _distance = Vector3.Distance(transform.position, new Vector3(Screen.width / 2, Screen.height / 2));
            _isFocused = !_isFocused;
            FocusCard(_isFocused);
        }
    }
    /*
    Функция постановки карточки в фокус
    */
    void FocusCard(bool isEnabled)
    {
        GetComponent<Animator>().SetBool("IsFocused", isEnabled);
        // Focusing raises the shared full-hide flag for every card. In Update the focused branch
        // is checked before the hide branches, so this card stays centred while the others slide
        // away.
        CardsManager.Instance.AllCardsAreFullHide = isEnabled;
        UIManager.Instance.BlockUIForFocusedCard(isEnabled);
    }
}
