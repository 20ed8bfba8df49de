/*
 * Steps a tutorial message through a fixed sequence and then hides the tutorial panel.
 * P1Instruction and P2Instruction both read and advance the same instruction counter, and both
 * write into the same Text. From step 0 to 3 each press shows that method's next message and
 * increments the counter. At step 4 a press calls PlayGame instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossScript : MonoBehaviour
{
    [SerializeField] private Text p1instruct;
    [SerializeField] private GameObject panel;
    /// <summary>
    /// Shared step index. It runs from 0 to 4 and stops at 4, so every press after that calls
    /// PlayGame again and the default case is not reached.
    /// </summary>
    private int instruction = 0;


    // Start is called before the first frame update
    void Start()
    {
        // Greeting shown before any press; the first press replaces it with the case 0 text of
        // whichever method is called.
        p1instruct.text = "Welcome to your first day at Jamtronics. We have a huge batch of fixer-uppers coming in, and it's your jobs to sort them. ";
    }

    // Update is called once per frame
    void Update()
    {

    }

    void PlayGame()
    {
        // Only hides the panel, so the text and the counter keep their last values.
        panel.SetActive(false);
    }

    public void P1Instruction()
    {
        // Example: after four presses instruction is 4, so the fifth press goes to case 4 and only
        // hides the panel.
        switch (instruction)
        {
            case 0:
                instruction += 1;
                p1instruct.text = "Your friend on the factory floor has a selection of facial features to replace on each droid, and it's your job to tell them which ones they need. ";
                break;
            case 1:
                instruction += 1;
                p1instruct.text = "After all, we can't allow them access to screens down there - it will destroy their productivity! So you'll have to tell them over the intercom.  ";
                break;
            case 2:
                instruction += 1;
                p1instruct.text = "Press the 'Fetch' button to download instructions from the database, and relay them to your friend on the factory floor. They'll take it from there.  ";
                break;
            case 3:
                instruction += 1;
                p1instruct.text = "Good luck, and remember - repair as many droids as possible, but don't be sloppy or I'll be forced to fire you. :-)";
                break;
            case 4:
                PlayGame();
                break;
            default:
                break;
        }
    }

    public void P2Instruction()
    {
        // Uses the same counter as P1Instruction, so a press here after two P1Instruction presses
        // shows this method's case 2 message, not its case 0 one.
        switch (instruction)
        {
            case 0:
                instruction += 1;
                p1instruct.text = "Your friend up in the office will access our list of repair orders, and will relay that to you over the intercom.";
                break;
            case 1:
                instruction += 1;
                p1instruct.text = "You have to use the buttons you see in front of you to select the correct features that they describe. ";
                break;
            case 2:
                instruction += 1;
                p1instruct.text = " Once you're done, hit 'Verify' and you'll both be given a list of part numbers. Check to see if they match, and ask your colleague to log it accordingly. ";
                break;
            case 3:
                instruction += 1;
                p1instruct.text = "Good luck, and remember - repair as many droids as possible, but don't be sloppy or I'll be forced to fire you. :-)";
                break;
            case 4:
                PlayGame();
                break;
            default:
                break;
        }
    }
}
