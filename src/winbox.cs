using UnityEngine;

public class winbox : MonoBehaviour
{
    public GameObject winpanel;
    // Start is called before the first frame update
    void Start()
    {
        winpanel.SetActive(false);
    }

    void Awake()
    {
    }

    /// <summary>
    /// Any collider entering opens the win panel and freezes time, which is never restored here.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        winpanel.SetActive(true);
        Time.timeScale = 0f;
    }


}
