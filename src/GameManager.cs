/*
 * Holds the run's score, distance and combo counters, and sends collision tags to two static
 * callbacks, damage and die. Start sets both callbacks to a no-op, so other code has to assign its
 * handlers after this Start runs or they are overwritten.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{

    public float score;
    public float distanceTraveled;
    public float comboCount;

    public static Damage damage;
    public static Die die;

    // Use this for initialization
    void Start()
    {
        damage = new Damage(emptyMethod);
        die = new Die(emptyMethod);
    }


    public void collisonHandler(string tag)
    {
        // Tags other than "damage" and "die" are ignored. Calling this before Start invokes a null
        // delegate and throws.
        if (tag == "damage")
        {
            damage();
        }
        else if (tag == "die")
        {
            die();
        }
    }

    public void addToScore(float amount)
    {
        score += amount;
    }

    public void addToDistance(float amount)
    {
        distanceTraveled += amount;
    }

    public void resetGame()
    {
        distanceTraveled = 0;
        score = 0;
        comboCount = 0;
    }

    public void incrementComboCount()
    {
        comboCount += 1;
    }
    public void resetComboCount()
    {
        comboCount = 0;
    }

    public delegate void Damage();
    public delegate void Die();

    public void emptyMethod()
    {

    }

}
