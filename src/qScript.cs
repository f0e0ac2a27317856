/*
 * Runs a timed quiz with one multiplication and one addition: both answers must be right to load a
 * scene. A wrong answer or timeout shows a panel, and mpanel2 resets the timer and requests new
 * questions.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class qScript : MonoBehaviour
{
    bool newProduct, newSum;
    int first,second;
    int first1, second1;
    int Answer;
    int plusAnswer;
    public GameObject mpanel;
    public Text userText;
    public Text userText1;
    public Slider time;
    public Text mText;
    public Text pText;
    
    
    // Start is called before the first frame update
    void Start()
    {
        mpanel.SetActive(false);
        time.value = time.maxValue;
        newProduct = true;
        newSum = true;

    }

    // Update is called once per frame
    void Update()
    {
        mission();
        // The questions and answers are rebuilt every frame from the stored operands, which change
        // only when mission() draws new ones.
        mText.text = first + "  x  " + second + "  =  ?";
        pText.text = first1 + "  +  " + second1 + "  =  ?";
        Answer = first * second;
        plusAnswer = first1 + second1;

        time.value -= Time.deltaTime * 4;
            // Once the timer is below 2, the panel is shown and stays shown until mpanel2 refills
            // the timer.
            if (time.value < 2)
            {
            mpanel1();
            }
    }

    void mission()
    {
        if (newProduct == true)
        {
            System.Random rdn = new System.Random();
            do
            {
                // Next(5, 12) yields 5–11, and the loop rejects 10 and 11, so both factors are
                // 5–9.
                first = rdn.Next(5,12);
                second = rdn.Next(5,12);

            } while (first == 11 || first == 10 || second == 11|| second == 10);
            newProduct = false;
        }
        if (newSum == true)
        {
            System.Random rdn = new System.Random();
            // Each addend is 11–24, since the upper bound of Next is exclusive.
            first1 = rdn.Next(11, 25);
            second1 = rdn.Next(11, 25);
           
            newSum = false;
        }
    }
    
    public void loadlevel(int sceneIndex)
    {
        // Empty or non-numeric text in either field fails TryParse and counts as wrong.
        if (int.TryParse(userText.text, out int product) && product == Answer && int.TryParse(userText1.text, out int sum) && sum == plusAnswer)
        { 
        SceneManager.LoadSceneAsync(sceneIndex);
        }
        else
        {
            mpanel1();
        }
    }
    
     void mpanel1()
    {
        mpanel.SetActive(true);
    }
    public void mpanel2()
    {
        time.value = time.maxValue;
        mpanel.SetActive(false);
        newProduct = true;
        newSum = true;
    }
}
