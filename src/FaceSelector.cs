/*
 * Runs rounds of a face check. Space plays a short random roll of a face. A first Verify press
 * then shows the face's four sprite indices along with four toggles. A second press scores the
 * ticked toggles and resets for the next round. hasGenerated blocks Space until the round is
 * scored. The Verify button stays hidden from Start until the roll ends. score carries over from
 * round to round in this object and is shown in the Score text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FaceSelector : MonoBehaviour
{
    private SpriteRenderer er;
    private SpriteRenderer nr;
    private SpriteRenderer mr;
    private SpriteRenderer hr;

    public Sprite[] eyes;
    public Sprite[] noses;
    public Sprite[] mouths;
    public Sprite[] hairs;

    public GameObject Eyes;
    public GameObject Nose;
    public GameObject Mouth;
    public GameObject Hair;

    public int hi;
    public int ei;
    public int ni;
    public int mi;

    public Text Text;
    /// <summary>
    /// Set when Space starts a roll and cleared only when a round is scored, so further Space
    /// presses in that round are ignored.
    /// </summary>
    private bool hasGenerated;
    private bool complete;

    public Button verify;
    public bool verifyMode;
    public Text Answers;
    /// <summary>
    /// Running total. Start displays whatever value it holds before any round.
    /// </summary>
    public int score;
    public Toggle hairToggle;
    public Toggle eyesToggle;
    public Toggle noseToggle;
    public Toggle mouthToggle;

    public Button menu;
    public Text Score;

    // Start is called before the first frame update
    void Start()
    {
        Score.text = "Current Score: " + score; 

        menu.onClick.AddListener(ReturnToMenu);
        verify.onClick.AddListener(Verify);
        Text.text = "Press Space to Begin!";
        hasGenerated = false;
        complete = false;

        verifyMode = false;
        // Stays hidden until WaitForGeneration finishes, so Verify cannot run while the face is
        // still rolling.
        verify.gameObject.SetActive(false);
        Answers.gameObject.SetActive(false);

        hairToggle.isOn = false;
        eyesToggle.isOn = false;
        noseToggle.isOn = false;
        mouthToggle.isOn = false;

        hairToggle.gameObject.SetActive(false);
        eyesToggle.gameObject.SetActive(false);
        noseToggle.gameObject.SetActive(false);
        mouthToggle.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("space") && !hasGenerated) {
            hasGenerated = true;
            // The coroutine is started by name, so this string must match the method name.
            StartCoroutine("WaitForGeneration");
        }
    }

    IEnumerator WaitForGeneration() {
        Text.text = "Generating...";
        // Waits for the whole nested Generation coroutine before showing Verify.
        yield return StartCoroutine("Generation");
        Text.text = "Generation complete!";
        verify.gameObject.SetActive(true);
        verify.GetComponentInChildren<Text>().text = "Verify";

    }

    IEnumerator Generation() {
        // 25 rolls 0.05 s apart take about 1.25 s. The face and indices left after the last roll
        // are the ones Verify reports.
        for (int i = 0; i < 25; i++)
        {
            er = Eyes.GetComponent<SpriteRenderer>();
            ei = Random.Range(0, eyes.Length);
            er.sprite = eyes[ei];

            nr = Nose.GetComponent<SpriteRenderer>();
            ni = Random.Range(0, noses.Length);
            nr.sprite = noses[ni];

            mr = Mouth.GetComponent<SpriteRenderer>();
            mi = Random.Range(0, mouths.Length);
            mr.sprite = mouths[mi];

            hr = Hair.GetComponent<SpriteRenderer>();
            hi = Random.Range(0, hairs.Length);
            hr.sprite = hairs[hi];
            yield return new WaitForSeconds(0.05f);
        }

        complete = true;
    }

    void Verify() {
        if (verifyMode == false)
        {
            verifyMode = true;
            Answers.gameObject.SetActive(true);

            // Shows the indices from the final roll, and the toggles appear so each layer can be
            // ticked before the second press.
            Answers.text = "Hair: " + hi + "\nEyes: " + ei + "\nNose: " + ni + "\nMouth: " + mi;
            hairToggle.gameObject.SetActive(true);
            eyesToggle.gameObject.SetActive(true);
            noseToggle.gameObject.SetActive(true);
            mouthToggle.gameObject.SetActive(true);
            verify.GetComponentInChildren<Text>().text = "Next Face!";
        } else if (verifyMode == true)
        {
            verifyMode = false;
            Answers.gameObject.SetActive(false);

            // oldscore isolates this round's gain so the bonus check sees only the current
            // toggles.
            int oldscore = score;
            if (hairToggle.isOn) {
                score += 1;
            }
            if (eyesToggle.isOn) {
                score += 2;
            }
            if (noseToggle.isOn) {
                score += 5;
            }
            if (mouthToggle.isOn) {
                score += 3;
            }

            // The gain is 11 only when all four toggles are on (1+2+5+3); no smaller set of them
            // sums to 11. A full set therefore earns 4 more, 15 in total.
            if (score - oldscore == 11) {
                score += 4;
            }

            Debug.Log(score);

            // Toggles are cleared and hidden so the next round starts unticked, matching the state
            // Start sets.
            hairToggle.isOn = false;
            eyesToggle.isOn = false;
            noseToggle.isOn = false;
            mouthToggle.isOn = false;
            hairToggle.gameObject.SetActive(false);
            eyesToggle.gameObject.SetActive(false);
            noseToggle.gameObject.SetActive(false);
            mouthToggle.gameObject.SetActive(false);

            Text.text = "Press Space to Begin!";
            // Reopens Space for the next round. Verify is hidden again until that roll completes.
            hasGenerated = false;
            complete = false;
            verify.gameObject.SetActive(false);

            Score.text = "Current Score: " + score;
        }
    }

    void ReturnToMenu() {
        SceneManager.LoadScene("MainMenu");
    }
}
