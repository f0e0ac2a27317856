/*
 * On any collision, draws an addition question with first1 in 11–18 and second1 in 1–8, so sums
 * run from 12 to 26, and sets carcontrol's switchText false so carcontrol asks it as a damage
 * question.
 */
using UnityEngine;

public class collisionScript : MonoBehaviour
{
    private static collisionScript instance;
    public int first1;
    public int second1;
    public int plusAnswer;
    public static collisionScript Instance
    {
        get
        {
            return instance;
        }

    }
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }
   
    void OnCollisionEnter(Collision col)
    {
        Debug.Log("quadebex");
        first1 = Random.Range(11,19);
        second1 = Random.Range(1,9);
        plusAnswer = first1 + second1;
        carcontrol.Instance.switchText = false;
    }
}
