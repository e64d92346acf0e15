using UnityEngine;
using System.Collections;
/// <summary>
/// Clase controladora de la logica de la Ball
/// </summary>
public class BallController : MonoBehaviour
{
    public AudioClip ThrowingClip;
    public AudioClip BouncingClip;
    private SpriteRenderer _ballRenderer;
    private CircleCollider2D _ballCollider;
    private Animator _ballAnimator;
    private Rigidbody2D _ballRigidbody;
    private AudioSource _audioSource;
    private Vector3 RequiredForce;
    public bool ReadyToImpact { get; set; }
    public bool DoublePoint { get; set; }
    public bool IsShooted { get; set; }
    private float PreviousY;



    private void Awake()
    {

        // Balls start kinematic triggers so they rest in place without colliding until shot.
        ReadyToImpact = false;
        PreviousY = -10f;
        IsShooted = false;
        DoublePoint = false;

        _audioSource = GetComponent<AudioSource>();
        _ballRenderer = GetComponent<SpriteRenderer>();
        _ballCollider = GetComponent<CircleCollider2D>();
        _ballAnimator = GetComponent<Animator>();
        _ballRigidbody = GetComponent<Rigidbody2D>();
        _ballRigidbody.bodyType = RigidbodyType2D.Kinematic;
        _ballCollider.isTrigger = true;

    }

    private void Update()
    {
        float newPosition = transform.position.y;
        // Once the ball starts falling, ReadyToImpact latches true; PreviousY tracks the highest
        // point reached.
        if (newPosition < PreviousY)
        {
            ReadyToImpact = true;
        }
        else
        {
            PreviousY = newPosition;
        }
        if (ReadyToImpact)
        {
            // Falling balls draw at order 2, behind elements the rising ball (order 5) was in
            // front of.
            _ballRenderer.sortingOrder = 2;
        }

    }

    /// <summary>
    /// Metodo que lanza la bola a la cesta
    /// </summary>
    /// <param name="XaxisForce"></param>
    public void Shoot(float XaxisForce)
    {
        // Zero horizontal force or a repeat shot is ignored, so each ball is thrown at most once.
        if (XaxisForce != 0 && !IsShooted)
        {
            _ballRigidbody.bodyType = RigidbodyType2D.Dynamic;
            IsShooted = true;
            _ballCollider.isTrigger = false;
            StartCoroutine(ShootBall(XaxisForce));
            _audioSource.PlayOneShot(ThrowingClip, 1f);

        }
    }
    /// <summary>
    /// Si el jugador tira desde la pared da los 2 puntos
    /// </summary>
    /// <param name="collision"></param>
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Touching the wall tagged "Background" before scoring earns double points.
        if(collision.gameObject.tag == "Background")
        {
            DoublePoint = true;
        }

    }
    /// <summary>
    /// Resetea las variables que controlan a la ball
    /// </summary>
    public void ResetBall()
    {
        _ballRigidbody.bodyType = RigidbodyType2D.Kinematic;
        ReadyToImpact = false;
        PreviousY = -10f;
        IsShooted = false;
        DoublePoint = false;
        _ballRenderer.sortingOrder = 5;
        _ballCollider.isTrigger = true;
        Color ballColor = _ballRenderer.color;
        ballColor.a = 1.0f;
        _ballRenderer.color = ballColor;
        // Puts the ball back at the launch spot with its starting scale and no rotation.
        gameObject.transform.position = new Vector3(0.0f, -4.2f, 0.0f);
        gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        gameObject.transform.rotation = Quaternion.identity;
    }
    /// <summary>
    /// Corrutina que lanza la bola indicando su direccion
    /// </summary>
    /// <param name="XaxisForce"></param>
    /// <returns></returns>
    private IEnumerator ShootBall(float XaxisForce)
    {
        _ballAnimator.SetTrigger("Anim");
        float YaxisForce = 12.3f;
        // Horizontal input is scaled by 3.5 while vertical speed is fixed; an input of 1 gives
        // velocity (3.5, 12.3).
        RequiredForce = new Vector2(XaxisForce * 3.5f, YaxisForce);
        _ballRigidbody.velocity = RequiredForce;
        // After 2.1 seconds of flight the ball fades out and stops colliding.
        yield return new WaitForSeconds(2.1f);
        _ballAnimator.SetTrigger("Disappear");
        _ballCollider.isTrigger = true;
        _audioSource.PlayOneShot(BouncingClip, 1f);

        yield return new WaitForSeconds(1.5f);
        // Ball is released to the pool before the game controller is told it is gone.
        BallContainer.Instance.Release(gameObject);
        GameController.Instance.OnDestroyBall();


    }

}
