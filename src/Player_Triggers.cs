/*
 * Handles the player's scoring and menus. Trigger contacts with tagged objects add or subtract
 * points, spawn a particle effect and set animator flags on Nanda. Every score change goes through
 * ShowScoreText, which formats the counter and then, depending on the total, ends the game, raises
 * the lane level on Manager_Controller's Button_Controller, or switches the track on Payerr.
 * Pause, resume and game over each toggle menu objects and set Time.timeScale.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class Player_Triggers : MonoBehaviour
{
    public GameObject Scene;
    public GameObject Nanda;
    public GameObject Payerr;

    public GameObject menu_Hud;
    public GameObject menu_Pause;
    public GameObject menu_GameOver;

    public int Score = 0;

    private int rnd;

    public Text ScoreText;


    public GameObject pS_Pink;
    public GameObject pS_Blue;
    public GameObject pS_Orange;

    void Start()
    {
        Scene = GameObject.Find("Manager_Controller");
        menu_Hud.SetActive(false);
        menu_Pause.SetActive(false);
        // The pause menu is hidden just above and shown again here, so play begins frozen with the
        // pause menu up until Resume runs.
        PauseGame();
        menu_GameOver.SetActive(false);
    }

    void FixedUpdate()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        // The tag checks are separate exact comparisons, so a collider with any other tag changes
        // nothing.
        if (other.tag == "Ground")
        {
            Scene.GetComponent<Button_Controller>().onAir = false;
            Nanda.GetComponent<Animator>().SetBool("Saxo", false);
        }
        if (other.tag == "Nota 5")
        {
            Score += 5;
            ShowScoreText();
            // Destroy is deferred to the end of the frame, so other.transform can still be read by
            // the Instantiate call below.
            Destroy(other.gameObject);
            Instantiate(pS_Pink, other.transform.position, other.transform.rotation);
        }
        if (other.tag == "Nota 10")
        {
            Score += 10;
            ShowScoreText();
            Destroy(other.gameObject);
            Instantiate(pS_Blue, other.transform.position, other.transform.rotation);
        }
        if (other.tag == "Nota 15")
        {
            Score += 15;
            ShowScoreText();
            Destroy(other.gameObject);
            Instantiate(pS_Orange, other.transform.position, other.transform.rotation);
        }
        if (other.tag == "Nota Negra")
        {
              Nanda.GetComponent<Animator>().SetBool("Touch", true);

            Score-= 10;
            ShowScoreText();
            Debug.Log("HE TOCADO UNA NOTA NEGRA!!!");
            // The flag is cleared after 0.5 seconds of scaled time, so the wait stalls while
            // timeScale is 0.
            StartCoroutine(ResetTouch());
        }
    }

    IEnumerator ResetTouch()
    {
        yield return new WaitForSeconds(0.5f);
        Nanda.GetComponent<Animator>().SetBool("Touch", false);
        Debug.Log("Touch Resete");

    }

    public void ShowScoreText()
    {
        // Formats pad with zeros and use a literal space as separator: 5 gives "05" and 1234 gives
        // "1 234". Scores of 1000000 or more match no branch and keep the previous text.
        if (Score < 10)
        {
            ScoreText.text = Score.ToString("00");
        }
        else if (Score < 100)
        {
            ScoreText.text = Score.ToString("00");
        }
        else if (Score < 1000)
        {
            ScoreText.text = Score.ToString("000");
        }
        else if (Score < 10000)
        {
            ScoreText.text = Score.ToString("0 000");
        }
        else if (Score < 100000)
        {
            ScoreText.text = Score.ToString("00 000");
        }
        else if (Score < 1000000)
        {
            ScoreText.text = Score.ToString("000 000");
        }


        //*****************GAME OVER**********************************
        if (Score < 0)
        {
            // Game over clamps the score to 0, mutes the music, freezes time and swaps the HUD for
            // the game-over menu.
            Score = 0;
            ScoreText.text = Score.ToString("0");
            Payerr.GetComponent<InstrumentoPlaying>().AllMuted();
            Time.timeScale = 0;
            menu_Hud.SetActive(false);
            menu_GameOver.SetActive(true);
            Nanda.GetComponent<Animator>().SetBool("Touch",false);
        }
        //**************Carriles******************
        if (Score > 100)
        {
            // These checks are cumulative: at 350 all three run, so actualLevel ends at 4 after
            // three AumentoCarril calls.
            Scene.GetComponent<Button_Controller>().actualLevel = 2;
            Scene.GetComponent<Button_Controller>().AumentoCarril();
        }
        if (Score > 200)
        {
            Scene.GetComponent<Button_Controller>().actualLevel = 3;
            Scene.GetComponent<Button_Controller>().AumentoCarril();
        }
        if (Score > 300)
        {
            Scene.GetComponent<Button_Controller>().actualLevel = 4;
            Scene.GetComponent<Button_Controller>().AumentoCarril();
        }
        //*******************Cancion******************
        if (Score > 400)
        {
            // The int overload excludes the upper bound, so the track is 1, 2 or 3, drawn again on
            // every score change above 400.
            rnd = UnityEngine.Random.Range(1, 4);
            Payerr.GetComponent<InstrumentoPlaying>().pistaEnCurso = rnd;
            Payerr.GetComponent<InstrumentoPlaying>().CambioDePista();
        }
    }

    IEnumerator CambiodeCAncioncitaPorScore()
    {
            rnd = UnityEngine.Random.Range(1, 4);
            Payerr.GetComponent<InstrumentoPlaying>().pistaEnCurso = rnd;
            Payerr.GetComponent<InstrumentoPlaying>().CambioDePista();

        yield return new WaitForSeconds(80);
        // Each run picks a track, waits 80 seconds, then starts a new copy of itself.
        StartCoroutine(CambiodeCAncioncitaPorScore());


    }

    public void PauseGame()
    {
        menu_Pause.SetActive(true);
        Time.timeScale = 0;
    }
    public void Resume()
    {
        menu_Pause.SetActive(false);
        menu_Hud.SetActive(true);
        Time.timeScale = 1;
    }
}
