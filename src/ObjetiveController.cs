/*
 * Controls an objective target. While not paused, it moves and shrinks the object each frame
 * according to the owning mode's Score. A ball trigger scores a hit through that mode, and wall
 * triggers bounce it. SetDelegate must be called before the first Update, because UpdateDifficulty
 * reads the mode's Score.
 */
using UnityEngine;

public class ObjetiveController : MonoBehaviour
{
    public AudioClip BellClip;

    private AudioSource _audioSource;
    private int DirectionX { get; set; }
    private int DirectionY { get; set; }
    public bool Pause { get; set; }
    private BaseGameMode GameDelegate;

    private Animator _animator;

    private void Awake()
    {
        Pause = false;
        // Starts moving right only; vertical motion begins after the first side-wall bounce sets
        // DirectionY.
        DirectionX = 1;
        DirectionY = 0;
        _audioSource = GetComponent<AudioSource>();
        _animator = GetComponent<Animator>();
    }

    private void Update()
    {
        if (!Pause)
            UpdateDifficulty();
    }

    public void SetDelegate(BaseGameMode gameDelegate)
    {
        GameDelegate = gameDelegate;
    }

    private void UpdateDifficulty()
    {
        var score = GameDelegate.Score;
        // Moves 0.2 world units per second of scaled time on each moving axis. Below a Score of 10
        // the objective does not move.
        var speed = Time.deltaTime / 5;
        if (score >= 10 && score < 25)
        {
            transform.position += new Vector3(speed * DirectionX, 0, 0);
        }
        else if (score >= 25 && score < 30)
        {
            // DirectionY stays 0 until a side wall is hit, so this tier can move only horizontally
            // at first.
            transform.position += new Vector3(speed * DirectionX, speed * DirectionY, 0);
        }
        else if (score >= 30 && score < 45)
        {
            // From 30 the scale drops in steps: 0.6, then 0.55 at 45, and 0.05 less every 5 points
            // down to 0.35 at 65 and above.
            transform.localScale = Vector3.one * 0.6f;
            transform.position += new Vector3(speed * DirectionX, speed * DirectionY, 0);
        }
        else if (score >= 45 && score < 50)
        {
            transform.localScale = Vector3.one * 0.55f;
            transform.position += new Vector3(speed * DirectionX, speed * DirectionY, 0);
        }
        else if (score >= 50 && score < 55)
        {
            transform.localScale = Vector3.one * 0.5f;
            transform.position += new Vector3(speed * DirectionX, speed * DirectionY, 0);
        }
        else if (score >= 55 && score < 60)
        {
            transform.localScale = Vector3.one * 0.45f;
            transform.position += new Vector3(speed * DirectionX, speed * DirectionY, 0);
        }
        else if (score >= 60 && score < 65)
        {
            transform.localScale = Vector3.one * 0.4f;
            transform.position += new Vector3(speed * DirectionX, speed * DirectionY, 0);
        }
        else if (score >= 65)
        {
            transform.localScale = Vector3.one * 0.35f;
            transform.position += new Vector3(speed * DirectionX, speed * DirectionY, 0);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") && !GameDelegate.IsGameOver)
        {
            var ballController = other.gameObject.GetComponent<BallController>();
            if (ballController.ReadyToImpact)
            {
                var points = 1;
                var ballX = other.gameObject.transform.position.x;
                var objetiveX = gameObject.transform.position.x;
                var distanceX = ballX - objetiveX;

                // A hit is perfect when the ball is within 0.14 units of the objective's centre
                // horizontally, ends included. A perfect hit doubles the points, so a DoublePoint
                // ball scores 4.
                var perfectShoot = -0.14 <= distanceX && distanceX <= 0.14;
                if (ballController.DoublePoint)
                {
                    points = 2;
                }

                _audioSource.PlayOneShot(BellClip, 1f);

                _animator.SetTrigger("Anim");
                GameDelegate.AddPoint(perfectShoot ? points * 2 : points, perfectShoot);
                // The ball is returned to BallContainer after its points are added.
                BallContainer.Instance.Release(other.gameObject);
            }
        }
        // The wall checks run for every trigger, ball hits included.
        var currentDirectionX = DirectionX;
        var currentDirectionY = DirectionY;
        if (other.CompareTag("LeftWall") ||
            other.CompareTag("RightWall"))
        {
            DirectionX = currentDirectionX * (-1);
            // A side wall reverses X and, if there is no vertical motion yet, starts it moving
            // downward.
            DirectionY = DirectionY != 0 ? currentDirectionY : -1;
        }

        if (other.CompareTag("TopWall") ||
            other.CompareTag("DownWall"))
        {
            DirectionX = currentDirectionX;
            DirectionY = currentDirectionY * (-1);
        }
    }
}
