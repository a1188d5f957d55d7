using UnityEngine;

/// <summary>
/// Shell that flies on a ballistic arc to TargetPlatform and deals damage once, on its first hit.
/// </summary>
public class Projectile1Script : MonoBehaviour, IOwnerShip {
    public GameObject ExplosionPrefab;
    public Transform TargetPlatform;
    public AudioClip[] ExplosionSounds;
    
    /// <summary>
    /// These bounds keep sin(2·angle) at or above about 0.64, so the launch speed formula never
    /// divides by zero.
    /// </summary>
    [Range(20, 70)]
    public float AngleOfShoot;

    /// <summary>
    /// Blocks a second collision from dealing damage again while the object still exists.
    /// </summary>
    bool _hadExplosion;

    public bool IsEnemyObject {
        get;
        set;
    }

    public int ID_Structure {
        get;
        set;
    }

    private void Start() {
        // Removes the shell after 10 seconds if it never hits anything.
        Destroy(gameObject, 10);
        Launch();
    }

    private void Update() {
        Vector3 v = GetComponent<Rigidbody>().velocity;
        transform.rotation = Quaternion.LookRotation(v) * Quaternion.Euler(0, 270, 0);
    }

    /// <summary>
    /// Метод выполняется, как только снаряд точно попадает во что-то.
    /// </summary>
    private void OnCollisionEnter(Collision collision) {
        if (!_hadExplosion) {
            _hadExplosion = true;

            print("Projectile1Script: Has destroyed in: " + collision.collider.gameObject.name);
            // Наносим урон, если снаряд попал не в структуру, а в полевую платформу.
            if (collision.collider.gameObject.tag == "Platform") {
                if (collision.collider.gameObject.GetComponentInParent<PlatformScript>().ContentOfPlatform != null &&
                    collision.collider.gameObject.GetComponentInParent<PlatformScript>().ContentOfPlatform.GetComponent<IHP>() != null) {
                    collision.collider.gameObject.GetComponentInParent<PlatformScript>().
                        ContentOfPlatform.GetComponent<IHP>().TakeDamage(Random.Range(28, 33)); // Наносит 28-32 урон
                }
            }
            // Наносим урон, если снаряд попал в командную башню.
            else if (collision.collider.gameObject.tag == "CommandTower") {
                // The command tower loses a flat 2 HP, whichever side fired.
                collision.collider.gameObject.GetComponentInParent<CommandBaseScript>().HP -= 2;
            }
            // Наносим урон, если снаряд попал в структуру
            else {
                if (collision.collider.gameObject.GetComponentInParent<IHP>() != null) {
                    // Only the opposite side's structures take damage. A same-side hit still
                    // explodes, but deals no damage.
                    if (collision.collider.gameObject.GetComponentInParent<IOwnerShip>().IsEnemyObject != IsEnemyObject) {
                        collision.collider.gameObject.GetComponentInParent<IHP>().TakeDamage(Random.Range(28, 33)); // Наносит 28-32 урон
                    }
                }
            }
            StartExplosionEffect();
        }
    }
    
    /// <summary>
    /// Метод выполняется, если снаряд попадает в защитное поле.
    /// </summary>
    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "ProtectiveFieldGenerator" && other.gameObject.GetComponentInParent<IHP>() != null) {
            // A field of the shell's own side lets the shell pass with no explosion.
            if (other.gameObject.GetComponent<IOwnerShip>().IsEnemyObject != IsEnemyObject) {
                if (other.gameObject.GetComponentInParent<IHP>() != null) {
                    other.gameObject.GetComponentInParent<IHP>().TakeDamage(Random.Range(28, 33)); // Наносит 28-32 урон
                }
                StartExplosionEffect();
            }
        }
    }

    /// <summary>
    /// Uses range R = v²·sin(2θ)/g, so v = sqrt(R·g/sin(2θ)). For example, R = 10, g = 9.81 and θ =
    /// 45 give v ≈ 9.9. The distance is the straight-line 3D distance.
    /// </summary>
    void Launch() {
        Vector3 currentPosition = transform.position;
        Vector3 targetPosition = TargetPlatform.position;

        // Длина полета снаряда
        float distance = Vector3.Distance(currentPosition, targetPosition);

        // Разворачиваем снаряд в сторону цели
        transform.LookAt(targetPosition);

        // Вычисление начальной скорости снаряда для полета в сторону цели.
        float launchSpeed = Mathf.Sqrt(distance * -Physics.gravity.y / Mathf.Sin(Mathf.Deg2Rad * AngleOfShoot * 2));

        // Получаем локальные составляющие
        float vertical = launchSpeed * Mathf.Sin(Mathf.Deg2Rad * AngleOfShoot);
        float horisontal = launchSpeed * Mathf.Cos(Mathf.Deg2Rad * AngleOfShoot);
        // After LookAt the local z axis points at the target, so the horizontal part goes along z.
        Vector3 localShootVelocity = new Vector3(0, vertical, horisontal);

        // Вычисляем глобальную скорость
        Vector3 globalShootVelocity = transform.TransformVector(localShootVelocity);

        // Запускаем снаряд, изменив его скорость
        GetComponent<Rigidbody>().velocity = globalShootVelocity;
    }

    public void StartExplosionEffect() {
        // Если звук включен, то проигрывает звук попадания.
        if (LocalSettings.Instance.MusicEffects) {
            GetComponent<AudioSource>().
                PlayOneShot(ExplosionSounds[Random.Range(0, ExplosionSounds.Length)]);
        }
        // Анимация попадания снаряда.
        GameObject expl = Instantiate(ExplosionPrefab, transform, false);
        // The explosion is spawned at the shell, raised 0.1, then detached so that it outlives the
        // shell.
        expl.transform.position += new Vector3(0, 0.1f, 0);
        expl.transform.parent = null;
        expl.transform.rotation = new Quaternion(0, 1, 1, 0);

        // Отключаем скрипт
        enabled = false;
        // Removing the Rigidbody stops further motion. The object stays for 1 second so the
        // one-shot sound on its AudioSource can play.
        Destroy(GetComponent<Rigidbody>());
        Destroy(transform.Find("Capsule").gameObject);
        Destroy(gameObject, 1);
        Destroy(expl, 4);
    }
}
