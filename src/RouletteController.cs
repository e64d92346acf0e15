/*
 * Runs a prize wheel. InitRoulette builds a wheel whose layout depends on which of four unlock
 * lists still have items, Spin gives it a negative angular velocity, and Update slows it by one
 * each frame. While it spins, each trigger entry advances OptionSelecter. When it stops,
 * ProcessResult maps that index to a RouletteResults value, which RouletteFinishEvent sends as the
 * sender. InitRoulette must run before Spin, because Spin and Update use the rigidbody it finds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// The roulette event passes its result as the sender; the watch event passes null.
/// </summary>
public delegate void RouletteFinishEventHandler(object sender, EventArgs e);
public delegate void WatchFinishEventHandler(object sender, EventArgs e);
public delegate void OnSwipeEventHandler(object sender, EventArgs e);

public class RouletteController : MonoBehaviour
{
    public GameObject SpinButton;
    public AudioClip RouletteEfect;
    public GameObject NewItem;

    private Rigidbody2D _rigidbodyRoulette;
    private AudioSource _rouletteAudioSource;
    private int OptionSelecter;

    private GameObject CurrentSpriteRoulette;
    private string CurrentSpriteRouletteName;

    /// <summary>
    /// Number of segments: one for each non-empty unlock list, plus two.
    /// </summary>
    private int RouletteElements = 0;

    public event RouletteFinishEventHandler RouletteFinishEvent;
    public bool Spinning { get; set; }

    private void Awake()
    {
        Spinning = false;
        OptionSelecter = 0;
        _rouletteAudioSource = GetComponent<AudioSource>();
    }

    private void Update()
    {
        // Nothing happens until InitRoulette has chosen a wheel.
        if (CurrentSpriteRoulette != null)
        {
            if (Spinning && _rigidbodyRoulette.angularVelocity < 0)
            {
                // Adds 1 each frame, so a spin starting at -300 needs 300 frames of this to reach
                // 0 unless other forces change it.
                _rigidbodyRoulette.angularVelocity++;
            }
            else if (Spinning)
            {
                // The spin ends once, when the velocity is zero or positive. Spinning is cleared
                // before the result is computed and raised.
                Spinning = false;
                var results = ProcessResult();
                RouletteFinishEvent(results, EventArgs.Empty);
            }
        }
    }

    public void Spin()
    {
        SpinButton.GetComponent<Animator>().SetBool("Appear", false);
        // Resets the new-item animation from the last result before spinning.
        DesappearNewItem();
        Spinning = true;
        // The starting velocity comes from Random.Range with the bounds -100 and -450; Update
        // counts it up toward zero.
        var randomSpins = Random.Range(-100, -450);
        _rigidbodyRoulette.angularVelocity = randomSpins;
    }

    public void AnimNewItem(Sprite sprite)
    {
        NewItem.GetComponent<Image>().sprite = sprite;
        NewItem.GetComponent<Animator>().SetBool("Anim", true);
    }

    public void DesappearNewItem()
    {
        NewItem.GetComponent<Animator>().SetBool("Anim", false);
    }

    public void ShowSpinButton()
    {
        SpinButton.GetComponent<Animator>().SetBool("Appear", true);
    }

    public void InitRoulette()
    {
        // Removes one existing object tagged RouletteItem before a new wheel is built.
        if (GameObject.FindGameObjectWithTag("RouletteItem") != null)
        {
            Destroy(GameObject.FindGameObjectWithTag("RouletteItem"));
        }
        

        SpinButton.GetComponent<Animator>().SetBool("Appear", true);
        OptionSelecter = 0;
        var availableBalls = GameData.Instance.GetAvailableBalls.Count > 0;
        var availableSpecialBalls = GameData.Instance.GetAvailableSpecialBalls.Count > 0;
        var availableObjetives = GameData.Instance.GetAvailableObjetives.Count > 0;
        var availableSpecialObjetives = GameData.Instance.GetAvailableSpecialObjetives.Count > 0;

        // Convert.ToInt32 turns each flag into 1 or 0.
        RouletteElements = Convert.ToInt32(availableBalls) + Convert.ToInt32(availableSpecialBalls) +
                           Convert.ToInt32(availableObjetives) + Convert.ToInt32(availableSpecialObjetives) + 2;

        // The expression starts with a string, so each + appends a digit instead of adding. For
        // example, when balls and objetives are available the name is "Roulette_1010" with 4
        // segments. The digits follow the order balls, special balls, objetives, special
        // objetives, which is the order ProcessResult matches.
        CurrentSpriteRouletteName = "Roulette_" +
                                    Convert.ToInt32(availableBalls) + Convert.ToInt32(availableSpecialBalls) +
                                    Convert.ToInt32(availableObjetives) + Convert.ToInt32(availableSpecialObjetives);

        // When every list is empty the name is "Roulette_0000", the spin button is hidden, and
        // ProcessResult has no branch for it, so it returns StarsX200.
        if (!availableBalls && !availableSpecialBalls && !availableObjetives && !availableSpecialObjetives)
        {
            SpinButton.GetComponent<Animator>().SetBool("Appear", false);
        }
        CurrentSpriteRoulette = PrefabManager.GetRoulettePrefab(CurrentSpriteRouletteName);

        // The wheel is created under the object tagged Roulette; Spin drives its Rigidbody2D.
        var rouletteParent = GameObject.FindGameObjectWithTag("Roulette");
        var roulette = Instantiate(CurrentSpriteRoulette, rouletteParent.transform);
        _rigidbodyRoulette = roulette.GetComponent<Rigidbody2D>();
    }

    private RouletteResults ProcessResult()
    {
        // Any name or index without a case keeps this default.
        var processedResult = RouletteResults.StarsX200;

        // Each branch lists segments by the index OptionSelecter reaches, which wraps at
        // RouletteElements. Here, with only special objetives left, there are three segments with
        // stars in the middle.
        if (CurrentSpriteRouletteName.Equals("Roulette_0001"))
        {
            
                switch (OptionSelecter)
                {
                    case 0:
                        processedResult = RouletteResults.SpecialObjetive;
                        break;
                    case 1:
                        processedResult = RouletteResults.StarsX200;
                        break;
                    case 2:
                        processedResult = RouletteResults.SpecialObjetive;
                        break;
                }

        }
        else if (CurrentSpriteRouletteName.Equals("Roulette_0010"))
        {
            // Only objetives left: three segments, stars at index 1 and an objetive on each side.
            switch (OptionSelecter)
            {
                case 0:
                    processedResult = RouletteResults.Objetive;
                    break;
                case 1:
                    processedResult = RouletteResults.StarsX200;
                    break;
                case 2:
                    processedResult = RouletteResults.Objetive;
                    break;
            }
        }
        else if (CurrentSpriteRouletteName.Equals("Roulette_0011"))
        {
            // Objetives and special objetives: objetive at 0 and 1, stars at 2, special objetive
            // at 3.
            switch (OptionSelecter)
            {
                case 0:
                    processedResult = RouletteResults.Objetive;
                    break;
                case 1:
                    processedResult = RouletteResults.Objetive;
                    break;
                case 2:
                    processedResult = RouletteResults.StarsX200;
                    break;
                case 3:
                    processedResult = RouletteResults.SpecialObjetive;
                    break;
            }
        }
        else if (CurrentSpriteRouletteName.Equals("Roulette_0100"))
        {
            // Only special balls left: three segments, stars at index 1.
            switch (OptionSelecter)
            {
                case 0:
                    processedResult = RouletteResults.SpecialBall;
                    break;
                case 1:
                    processedResult = RouletteResults.StarsX200;
                    break;
                case 2:
                    processedResult = RouletteResults.SpecialBall;
                    break;
            }
        }
        else if (CurrentSpriteRouletteName.Equals("Roulette_0101"))
        {
            // Special balls and special objetives: special ball at 0 and 1, stars at 2, special
            // objetive at 3.
            switch (OptionSelecter)
            {
                case 0:
                    processedResult = RouletteResults.SpecialBall;
                    break;
                case 1:
                    processedResult = RouletteResults.SpecialBall;
                    break;
                case 2:
                    processedResult = RouletteResults.StarsX200;
                    break;
                case 3:
                    processedResult = RouletteResults.SpecialObjetive;
                    break;
            }
        }
        else if (CurrentSpriteRouletteName.Equals("Roulette_0110"))
        {
            // Special balls and objetives: objetive at 0 and 1, stars at 2, special ball at 3.
            switch (OptionSelecter)
            {
                case 0:
                    processedResult = RouletteResults.Objetive;
                    break;
                case 1:
                    processedResult = RouletteResults.Objetive;
                    break;
                case 2:
                    processedResult = RouletteResults.StarsX200;
                    break;
                case 3:
                    processedResult = RouletteResults.SpecialBall;
                    break;
            }

        }
        else if (CurrentSpriteRouletteName.Equals("Roulette_0111"))
        {
            // Three lists without balls: five segments, stars at index 3.
            switch (OptionSelecter)
            {
                case 0:
                    processedResult = RouletteResults.Objetive;
                    break;
                case 1:
                    processedResult = RouletteResults.SpecialBall;
                    break;
                case 2:
                    processedResult = RouletteResults.Objetive;
                    break;
                case 3:
                    processedResult = RouletteResults.StarsX200;
                    break;
                case 4:
                    processedResult = RouletteResults.SpecialObjetive;
                    break;
            }
        }
        else if (CurrentSpriteRouletteName.Equals("Roulette_1000"))
        {
            // Only balls left: three segments, stars in the middle.
            switch (OptionSelecter)
            {
                case 0:
                    processedResult = RouletteResults.Ball;
                    break;
                case 1:
                    processedResult = RouletteResults.StarsX200;
                    break;
                case 2:
                    processedResult = RouletteResults.Ball;
                    break;
            }
        }
        else if (CurrentSpriteRouletteName.Equals("Roulette_1001"))
        {
            // Balls and special objetives: ball at 0 and 3, special objetive at 1, stars at 2.
            switch (OptionSelecter)
            {
                case 0:
                    processedResult = RouletteResults.Ball;
                    break;
                case 1:
                    processedResult = RouletteResults.SpecialObjetive;
                    break;
                case 2:
                    processedResult = RouletteResults.StarsX200;
                    break;
                case 3:
                    processedResult = RouletteResults.Ball;
                    break;
            }
        }
        else if (CurrentSpriteRouletteName.Equals("Roulette_1010"))
        {
            // Balls and objetives, the example traced in InitRoulette: stars at index 2.
            switch (OptionSelecter)
            {
                case 0:
                    processedResult = RouletteResults.Objetive;
                    break;
                case 1:
                    processedResult = RouletteResults.Ball;
                    break;
                case 2:
                    processedResult = RouletteResults.StarsX200;
                    break;
                case 3:
                    processedResult = RouletteResults.Objetive;
                    break;
            }

        }
        else if (CurrentSpriteRouletteName.Equals("Roulette_1011"))
        {
            // Balls, objetives and special objetives: five segments, stars at index 3.
            switch (OptionSelecter)
            {
                case 0:
                    processedResult = RouletteResults.Ball;
                    break;
                case 1:
                    processedResult = RouletteResults.SpecialObjetive;
                    break;
                case 2:
                    processedResult = RouletteResults.Ball;
                    break;
                case 3:
                    processedResult = RouletteResults.StarsX200;
                    break;
                case 4:
                    processedResult = RouletteResults.Objetive;
                    break;
            }
        }
        else if (CurrentSpriteRouletteName.Equals("Roulette_1100"))
        {
            // Balls and special balls: ball at 0 and 1, stars at 2, special ball at 3.
            switch (OptionSelecter)
            {
                case 0:
                    processedResult = RouletteResults.Ball;
                    break;
                case 1:
                    processedResult = RouletteResults.Ball;
                    break;
                case 2:
                    processedResult = RouletteResults.StarsX200;
                    break;
                case 3:
                    processedResult = RouletteResults.SpecialBall;
                    break;
            }
        }
        else if (CurrentSpriteRouletteName.Equals("Roulette_1101"))
        {
            // Balls, special balls and special objetives: five segments, stars at index 3.
            switch (OptionSelecter)
            {
                case 0:
                    processedResult = RouletteResults.SpecialObjetive;
                    break;
                case 1:
                    processedResult = RouletteResults.SpecialObjetive;
                    break;
                case 2:
                    processedResult = RouletteResults.Ball;
                    break;
                case 3:
                    processedResult = RouletteResults.StarsX200;
                    break;
                case 4:
                    processedResult = RouletteResults.SpecialBall;
                    break;
            }
        }
        else if (CurrentSpriteRouletteName.Equals("Roulette_1110"))
        {
            // Balls, special balls and objetives: five segments, stars at index 2.
            switch (OptionSelecter)
            {
                case 0:
                    processedResult = RouletteResults.Ball;
                    break;
                case 1:
                    processedResult = RouletteResults.Ball;
                    break;
                case 2:
                    processedResult = RouletteResults.StarsX200;
                    break;
                case 3:
                    processedResult = RouletteResults.Objetive;
                    break;
                case 4:
                    processedResult = RouletteResults.SpecialBall;
                    break;
            }

        }
        else if (CurrentSpriteRouletteName.Equals("Roulette_1111"))
        {
            // All four lists: six segments, each prize once except ball, which appears twice;
            // stars at index 3.
            switch (OptionSelecter)
            {
                case 0:
                    processedResult = RouletteResults.Ball;
                    break;
                case 1:
                    processedResult = RouletteResults.SpecialObjetive;
                    break;
                case 2:
                    processedResult = RouletteResults.Ball;
                    break;
                case 3:
                    processedResult = RouletteResults.StarsX200;
                    break;
                case 4:
                    processedResult = RouletteResults.Objetive;
                    break;
                case 5:
                    processedResult = RouletteResults.SpecialBall;
                    break;
            }
        }
        return processedResult;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (Spinning)
        {
            // Each trigger entry while spinning advances one segment and wraps around; with 4
            // segments, index 3 moves to 0. OptionSelecter is reset only in InitRoulette, so a
            // second Spin counts on from the previous result.
            OptionSelecter++;
            if (OptionSelecter == RouletteElements)
            {
                OptionSelecter = 0;
            }
            _rouletteAudioSource.PlayOneShot(RouletteEfect, 1f);
        }
    }
}
