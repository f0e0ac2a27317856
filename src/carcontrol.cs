/*
 * Drives a four-WheelCollider car from cross-platform input and burns fuel while the rear motor
 * torque is large. When fuel runs out, or after collisionScript reports a hit, it brakes the car
 * and shows a quiz panel. switchText picks the question: true means a fuel multiplication, and
 * false, set by collisionScript, means a damage addition. containue checks the typed answer. A
 * right answer releases the brakes, while a wrong answer or an expired timer goes through
 * falseState, which costs a life for fuel or currency for damage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public class carcontrol : MonoBehaviour
{
    public WheelCollider fl, fr, rr,rl;
    public int speed;
    public int steer;
    public Slider fuel;
    public Text mathsTest;
    public GameObject panel;
    public Text userAnswer;
    public GameObject flaseText;
    public GameObject falsepos;
    public Text life;
    public Transform cameraV;
    public Transform charater;
    public Slider time;
    public GameObject gameOver;
    public int currency;
    public Text currencyText;
    public GameObject pause;
    float screenWidth;
    /// <summary>
    /// True selects the fuel question; collisionScript sets it false to ask the damage question,
    /// and answering, failing or running out of fuel sets it back to true.
    /// </summary>
    public bool switchText;
    public Toggle buttoN;
    public GameObject buttons;
    int lives;
    int first;
    int second;
    int Answer;
    int arrayint;
   bool newQuestion;
    /// <summary>
    /// Set in Start, so Instance is null until this object's Start has run; coinProcess and
    /// collisionScript reach the car through it.
    /// </summary>
    private static carcontrol instance;
    public static carcontrol Instance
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
        gameOver.SetActive(false);
        screenWidth = Screen.width;
        switchText = true;
        // The game-over check in FixedUpdate fires once currency drops below 1.
        currency = 30;
        currencyText.text = currency.ToString();
        fuel.value = fuel.maxValue;
        time.value = time.maxValue;
        panel.SetActive(false);
        flaseText.GetComponent<Text>().text = "";
        lives = 3;
        life.text = lives.ToString();
        newQuestion = true;
        pause.SetActive(true);
        buttoN.isOn = true;

    }
    private void Awake()
    {
        QualitySettings.vSyncCount = 0;
    }

    /// <summary>
    /// Runs once per physics step, so every timer below counts down in simulated time; driving()
    /// runs before the fuel check, so the braking branches override that step's input torque.
    /// </summary>
    void FixedUpdate()
    {
        buttons.SetActive(buttoN.isOn); 
        currencyText.text = "x " + currency;
        life.text = "x " + lives;
        driving();
        Debug.Log(collisionScript.Instance.plusAnswer);

        if (rr.motorTorque > 10f || rr.motorTorque < -10f)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so fuel falls 5 units per
            // simulated second while |rear torque| exceeds 10.
            fuel.value -= Time.deltaTime *5;
            
        }
        // Checked before switchText, so an empty tank takes priority and resets switchText to
        // true, dropping any pending damage question.
        if (fuel.value < 1)
        {
            switchText = true;
            rr.brakeTorque = 1000;
            rl.brakeTorque = 1000;
            fr.brakeTorque = 1000;
            fl.brakeTorque = 1000;
            rr.motorTorque = 0;
            rl.motorTorque = 0;
            fr.motorTorque = 0;
            fl.motorTorque = 0;
            // newQuestion ensures one question per empty tank; without it a new pair would be drawn
            // every physics step.
            if (newQuestion)
            {
                System.Random rdn = new System.Random();
                // Next(2, 12) yields 2–11, and the loop rejects 10 and 11, so both operands are
                // 2–9 and answers range from 4 to 81.
                do
                {
                    first = rdn.Next(2, 12);
                    second = rdn.Next(2, 12);

                } while (first == 11 || first == 10 || second == 11 || second == 10);
                newQuestion = false;
            }
            mathsTest.text = "Fuel cost : "+ first + " x "+ second+" =";
            panel.SetActive(true);
             
                // The answer timer loses 8 units per second; once it is below 1, the check further
                // down calls falseState.
                time.value -= Time.deltaTime * 8;
            Answer = first * second;

        }
        else if (switchText==false)
        {
            rr.brakeTorque = 1000f;
            rl.brakeTorque = 1000;
            fr.brakeTorque = 1000;
            fl.brakeTorque = 1000;
            rr.motorTorque = 0;
            rl.motorTorque = 0;
            fr.motorTorque = 0;
            fl.motorTorque = 0;
            panel.SetActive(true);
            time.value -= Time.deltaTime * 8;
            mathsTest.text = "Damage cost : " + collisionScript.Instance.first1 + " + " + collisionScript.Instance.second1 + " =";
        }

        // This tint marks low fuel; a correct answer and falseState both reset it to yellow.
        if (fuel.value < 40)
        {
            fuel.transform.GetChild(1).GetComponentInChildren<Image>().color = Color.red;
        }

        if (time.value < 1)
        {
            falseState();
        }
        if (lives <1 || currency <1)
        {
            gameOver.SetActive(true);
        }

    }
    /// <summary>
    /// Called by the answer button; empty or non-numeric input counts as a wrong answer.
    /// </summary>
    public void containue()
    {

        // The expected value depends on switchText: Answer for fuel, collisionScript's plusAnswer
        // for damage.
        if ( int.TryParse(userAnswer.text, out int typed) && typed == (switchText ? Answer : collisionScript.Instance.plusAnswer))
        {

            if (switchText)
            {
                fuel.transform.GetChild(1).GetComponentInChildren<Image>().color = Color.yellow;
                panel.SetActive(false);
                // Refilling the tank is what ends the fuel branch in FixedUpdate; the brakes are
                // released below.
                fuel.value = fuel.maxValue;
                time.value = time.maxValue;
                Answer = 0;
                userAnswer.text = "";
                rr.brakeTorque = 0;
                rl.brakeTorque = 0;
                fr.brakeTorque = 0;
                fl.brakeTorque = 0;
                newQuestion = true;


            }
           else
            {
                panel.SetActive(false);
                time.value = time.maxValue;
                // Clearing plusAnswer and restoring switchText to true ends the damage branch in
                // FixedUpdate.
                collisionScript.Instance.plusAnswer = 0;
                userAnswer.text = "";
                rr.brakeTorque = 0;
                rl.brakeTorque = 0;
                fr.brakeTorque = 0;
                fl.brakeTorque = 0;
                switchText = true;
            }
             
            
        }
        else
        {
            falseState();
        }
        
    }
    void cameraMovement()
    {
    }
    
    void LateUpdate()
    {
        
        // This is a fixed world-space offset, so the camera follows position only and never turns
        // with the car.
        Vector3 positionChange = new Vector3(0f, 7.28f, -6.66f);
        cameraV.transform.position = charater.position + positionChange;
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

    }
    /// <summary>
    /// The fuel case refills the tank anyway but costs one life. The damage case subtracts the sum
    /// from currency; for example, with first1 15 and second1 6, currency 30 drops to 9.
    /// </summary>
    void falseState()
    {
        if (switchText == true)
        {
            fuel.value = fuel.maxValue;
            time.value = time.maxValue;
            panel.SetActive(false);
            fuel.transform.GetChild(1).GetComponentInChildren<Image>().color = Color.yellow;
            GameObject text = Instantiate(flaseText, falsepos.transform);
            text.GetComponent<Text>().text = "the answer of " + first + " x " + second + " is " + Answer ;
            // The correction message is spawned under falsepos and removed after 2 seconds.
            Destroy(text, 2f);

            lives--;
            
            rr.brakeTorque = 0;
            rl.brakeTorque = 0;
            fr.brakeTorque = 0;
            fl.brakeTorque = 0;
            newQuestion = true;

        }
        else
        {
            panel.SetActive(false);
            time.value = time.maxValue;
            
            rr.brakeTorque = 0;
            rl.brakeTorque = 0;
            fr.brakeTorque = 0;
            fl.brakeTorque = 0;
            GameObject text = Instantiate(flaseText, falsepos.transform);
            text.GetComponent<Text>().text = "the answer of " + collisionScript.Instance.first1 + " + " + collisionScript.Instance.second1 + " is " + collisionScript.Instance.plusAnswer ;
            currency -= collisionScript.Instance.plusAnswer ;
            Destroy(text, 2f);
            switchText = true;
        }
    }
    /// <summary>
    /// Rear-wheel drive with front steering: a vertical axis of 1 with speed 300 gives 300 torque
    /// on each rear wheel, and the horizontal axis times steer sets the front angle in degrees.
    /// </summary>
    void driving()
    {
        
       
        float v = CrossPlatformInputManager.GetAxis("Vertical");
        rr.motorTorque = v * speed;
        rl.motorTorque = v * speed;
        
        Debug.Log(CrossPlatformInputManager.GetAxis("Vertical"));
        float h = CrossPlatformInputManager.GetAxis("Horizontal") * steer;
        fl.steerAngle = h;
        fr.steerAngle = h;
    }

    public void pause1()
    {
        pause.SetActive(true);
        // A timeScale of 0 halts FixedUpdate, freezing fuel drain and the answer timer until ok()
        // restores it.
        Time.timeScale = 0f;
    }
    public void ok()
    {
        pause.SetActive(false);
        Time.timeScale = 1f;
    }


}
