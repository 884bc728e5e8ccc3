using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The round's UI. isPlay is true from the round's start until the player is lost; the score
/// counts kills, the HP slider follows the player's health and the lost panel shows at the end.
/// </summary>
public class Uimanager : MonoBehaviour
{
    public static Uimanager instance;
    public Transform positionplayer;
    public bool isPlay;
    public Text textScore;
    public Slider sliderHp;
    public GameObject panelLost;
    public float speedSlide = 100;
    int score;
    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        isPlay = true;
    }
    public void UpdateScore()
    {
        score++;
        textScore.text = score.ToString();
    }
    public void OnLost()
    {
        isPlay = false;
        panelLost.SetActive(true);
    }
    /// <summary>
    /// Moves the HP slider a step each frame until it shows the player's health, kept within 0 to
    /// 100. Callers pass the new health or the amount healed; the slider ends at the health either way.
    /// </summary>
    public IEnumerator ChangeValueSlide(int value)
    {
        while (sliderHp.value != Mathf.Clamp(Controil.instance.checkDie, 0, 100))
        {
            sliderHp.value = Mathf.MoveTowards(sliderHp.value, Controil.instance.checkDie, speedSlide * Time.deltaTime);
            yield return null;
        }
    }
}
