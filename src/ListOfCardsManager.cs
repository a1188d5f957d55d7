/*
 * Fills a scrolling content panel with one card prefab per entry of
 * DataManager.Instance.StructuresForIntroListOfCards, spawning them one at a time. OnEnable starts
 * the coroutine only on the first enable; each card is placed 190 units to the right of the
 * previous one, slid by UI_MoveTowards from y -176 up to 0, and given a localized title and
 * description, its cost, strength and image.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ListOfCardsManager : MonoBehaviour {
    public GameObject Prefab_CardIntro;
    public RectTransform Content;
    /// <summary>
    /// Set as soon as the coroutine starts, so re-enabling the object does not spawn a second set
    /// of cards.
    /// </summary>
    bool _isLoaded;

    void OnEnable() {
        if (!_isLoaded) {
            StartCoroutine(StartAddsCards());
        }
    }

    public IEnumerator StartAddsCards() {
        int iteration = 0;
        _isLoaded = true;

        foreach (int i in DataManager.Instance.StructuresForIntroListOfCards) {
            // Width is the full card count times 190, e.g. 5 cards give 950; the value is the same
            // on every pass.
            Content.sizeDelta = new Vector2(DataManager.Instance.StructuresForIntroListOfCards.Length * 190, 0);

            // Информация о карте
            CardInfo cardInfo = CardsManager.CardsInfo[i];

            // Создает объект на скене, как дочерний объект к Content
            GameObject card = Instantiate(Prefab_CardIntro, Content);

            // Устававливаем позицию, которая необходима, чтобы carousell не мог пройти мимо объекта
            card.GetComponent<RectTransform>().anchoredPosition = new Vector2(iteration * 190, -176);

            // Устанавливаем информацию об карте
            card.GetComponent<IDCard>().ObjectToCreate = i;

            // Доводит объект до позиции
            card.GetComponent<UI_MoveTowards>().TargetPosition = new Vector2(iteration * 190, 0);
            card.GetComponent<UI_MoveTowards>().DestroyComponentAfterFade = true;

            // Устанавливает значения карте
            Text[] texts = card.GetComponentsInChildren<Text>();
            texts[0].gameObject.AddComponent<LanguageChanger>().KeyString = cardInfo.Title;
            texts[1].gameObject.AddComponent<LanguageChanger>().KeyString = cardInfo.Description;
            texts[2].text = cardInfo.ConstructionCost.ToString();
            texts[3].text = cardInfo.Strength.ToString();
            card.GetComponentsInChildren<Image>()[1].sprite = DataManager.Instance.ImagesOfCards[cardInfo.ID_Structure];

            iteration++;
            // The 0.05 second pause staggers the cards so they appear one after another.
            yield return new WaitForSeconds(0.05f);
        }
    }
}
