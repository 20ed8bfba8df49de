/*
 * Lets a player assemble a face from four sprite layers (hair, eyes, nose and mouth), each tracked
 * as an index into its own sprite array. Start wires the eight arrow buttons and the verify and
 * menu buttons, then picks a random sprite for each layer. Pressing E rerolls all four layers.
 * Each arrow handler moves one index by one, wrapping at both ends, and reassigns that layer's
 * sprite. Verify switches between editing and a view that hides the arrows and lists the four
 * indices.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class FaceGenerator : MonoBehaviour {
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

    public Button hairUp;
    public Button hairDown;
    public Button eyesUp;
    public Button eyesDown;
    public Button noseUp;
    public Button noseDown;
    public Button mouthUp;
    public Button mouthDown;

    /// <summary>
    /// Current index per layer. Each must stay between 0 and its array's Length - 1; the wrap
    /// checks in the arrow handlers keep it there.
    /// </summary>
    public int hi;
    public int ei;
    public int ni;
    public int mi;

    // verify Mode
    public Button verify;
    public Text Answers;
    /// <summary>
    /// False while editing and true while the indices are listed; only Verify flips it after Start.
    /// </summary>
    public bool verifyMode;

    public Button menu;

    // Start is called before the first frame update
    void Start() {
        // Listeners are registered once here, so each click calls its handler for as long as this
        // object lives.
        menu.onClick.AddListener(ReturnToMenu);
        verify.onClick.AddListener(Verify);

        hairUp.onClick.AddListener(HairUp);
        hairDown.onClick.AddListener(HairDown);
        eyesUp.onClick.AddListener(EyesUp);
        eyesDown.onClick.AddListener(EyesDown);
        noseUp.onClick.AddListener(NoseUp);
        noseDown.onClick.AddListener(NoseDown);
        mouthUp.onClick.AddListener(MouthUp);
        mouthDown.onClick.AddListener(MouthDown);

        // Starts in edit mode with the answer list hidden. Verify depends on verifyMode starting
        // false so that its first press shows the list.
        Answers.gameObject.SetActive(false);
        verifyMode = false;

        er = Eyes.GetComponent<SpriteRenderer>();
        // With int arguments Random.Range excludes the upper bound, so ei falls between 0 and
        // eyes.Length - 1. Each sprite array must be non-empty, or the indexing throws.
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

    }

    // Update is called once per frame
    void Update() {
        // Rerolls all four layers the same way Start does. This check does not depend on
        // verifyMode.
        if (Input.GetKeyDown("e")) {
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
        }
    }

    void HairUp() {
        hr = Hair.GetComponent<SpriteRenderer>();

        // Example with 3 hair sprites: hi goes from 2 to 3, which equals Length, so it wraps to 0.
        hi += 1;
        if (hi == hairs.Length) {
            hi = 0;
        }

        hr.sprite = hairs[hi];
    }

    void HairDown() {
        hr = Hair.GetComponent<SpriteRenderer>();

        // Example with 3 hair sprites: hi goes from 0 to -1, so it wraps to 2, the last index.
        hi -= 1;
        if (hi < 0) {
            hi = hairs.Length - 1;
        }

        hr.sprite = hairs[hi];
    }

    /// <summary>
    /// The eyes, nose and mouth handlers repeat the hair pattern, each on its own index and array.
    /// </summary>
    void EyesUp() {
        er = Eyes.GetComponent<SpriteRenderer>();

        ei += 1;
        if (ei == eyes.Length) {
            ei = 0;
        }

        er.sprite = eyes[ei];
    }

    void EyesDown() {
        er = Eyes.GetComponent<SpriteRenderer>();

        ei -= 1;
        if (ei < 0) {
            ei = eyes.Length - 1;
        }

        er.sprite = eyes[ei];
    }

    void NoseUp() {
        nr = Nose.GetComponent<SpriteRenderer>();

        ni += 1;
        if (ni == noses.Length) {
            ni = 0;
        }

        nr.sprite = noses[ni];
    }

    void NoseDown() {
        nr = Nose.GetComponent<SpriteRenderer>();

        ni -= 1;
        if (ni < 0) {
            ni = noses.Length - 1;
        }

        nr.sprite = noses[ni];
    }

    void MouthUp() {
        mr = Mouth.GetComponent<SpriteRenderer>();

        mi += 1;
        if (mi == mouths.Length) {
            mi = 0;
        }

        mr.sprite = mouths[mi];
    }

    void MouthDown() {
        mr = Mouth.GetComponent<SpriteRenderer>();

        mi -= 1;
        if (mi < 0) {
            mi = mouths.Length - 1;
        }

        mr.sprite = mouths[mi];
    }

    void Verify() {
        // First press: hides all eight arrows, lists the current indices and relabels the button.
        if (verifyMode == false) {
            verifyMode = true;
            Answers.gameObject.SetActive(true);

            hairUp.gameObject.SetActive(false);
            hairDown.gameObject.SetActive(false);
            eyesUp.gameObject.SetActive(false);
            eyesDown.gameObject.SetActive(false);
            noseUp.gameObject.SetActive(false);
            noseDown.gameObject.SetActive(false);
            mouthUp.gameObject.SetActive(false);
            mouthDown.gameObject.SetActive(false);

            // Example: hi 2, ei 0, ni 4 and mi 1 give four lines: Hair: 2, Eyes: 0, Nose: 4,
            // Mouth: 1.
            Answers.text = "Hair: " + hi + "\nEyes: " + ei + "\nNose: " + ni + "\nMouth: " + mi;
            // Relabels the first Text found on the verify button or its children. Without one this
            // throws.
            verify.GetComponentInChildren<Text>().text = "Next Face!";
        } else if (verifyMode == true) {
            verifyMode = false;
            Answers.gameObject.SetActive(false);

            hairUp.gameObject.SetActive(true);
            hairDown.gameObject.SetActive(true);
            eyesUp.gameObject.SetActive(true);
            eyesDown.gameObject.SetActive(true);
            noseUp.gameObject.SetActive(true);
            noseDown.gameObject.SetActive(true);
            mouthUp.gameObject.SetActive(true);
            mouthDown.gameObject.SetActive(true);

            verify.GetComponentInChildren<Text>().text = "Verify";
        }
    }

    void ReturnToMenu() {
        // Loads by scene name, so a scene with this name must be in the build.
        SceneManager.LoadScene("MainMenu");
    }
}
