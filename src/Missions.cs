/*
 * Shows a mission briefing for the current level by typing it into a TextMesh one letter at a
 * time, playing a sound on each step, and then hiding it after a delay. Start picks the text from
 * the loaded scene index and passes it to StartMissionMessage. That method resets the shared
 * letterIndex, the completion flag and any pending hide, then starts a self-restarting coroutine
 * chain. Each link waits, appends one letter through missionOne or missionTwo, and starts the next
 * link; once the string runs out, the flag ends the chain and an Invoke hides the text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Missions : MonoBehaviour
{
    /// <summary>
    /// Start overwrites this for scenes 2 to 16 and nothing else reads it, so any Inspector value
    /// is never shown.
    /// </summary>
    [SerializeField]
    private string mission1 = string.Empty;

    /// <summary>
    /// Only the parameterless StartMissionMessage types this text.
    /// </summary>
    private string mission2 = "Criminal is Breaking Out his Gang Members";

    public AudioClip clip;

    /// <summary>
    /// Index of the next letter to type. Both typing paths advance it and each message resets it.
    /// </summary>
    int letterIndex;

    public TextMesh missionTextMesh;

    public AudioSource audioSource;

    /// <summary>
    /// False while letters are still being added and set true once the message is complete, which
    /// is what ends the coroutine chain.
    /// </summary>
    public bool isMissionTyping;

    // Use this for initialization
    void Start()
    {
        // Application.loadedLevel is the build index of the current scene. Scenes outside 2 to 16
        // start no message and leave the text object as the scene set it, and scenes 4 and 12
        // share the same text.
        if (Application.loadedLevel == 2)
        {
            mission1 = "Gangsters are fighting in the local \n" +
                    "supermarket, go there and fight them.";

            StartMissionMessage(0.1f, mission1);
        }
        else if (Application.loadedLevel == 3)
        {
            mission1 = "Gangsters are shooting in church, \n" +
                "shoot them to save the civilians.";

            StartMissionMessage(0.1f, mission1);
        }
        else if (Application.loadedLevel == 4)
        {
            mission1 = "Fly the helicopter to the roof of Moon \n" +
                "Mall and shoot gangsters firing from \n" +
                "roof.";

            StartMissionMessage(0.1f, mission1);
        }
        else if (Application.loadedLevel == 5)
        {
            mission1 = "Gangsters are robbing the National \n" +
                "Museum in lower downtown. Shoot \n" +
                "them.";

            StartMissionMessage(0.1f, mission1);
        }
        else if (Application.loadedLevel == 6)
        {
            mission1 = "Gangsters are robbing the house \n" +
                "in lower downtown. stop them.";

            StartMissionMessage(0.1f, mission1);
             
        }
        else if (Application.loadedLevel == 7)
        {
            mission1 = "Gangsters are fighting in there \n" +
                "base, go there and fight them.";

            StartMissionMessage(0.1f, mission1);
        }
        else if (Application.loadedLevel == 8)
        {
            mission1 = "Fly the police chopper to the roof of \n" +
                "Mr. Jack's house and shoot the thugs \n" +
                "before they plant the bomb.";

            StartMissionMessage(0.1f, mission1);
        }
        else if (Application.loadedLevel == 9)
        {
            mission1 = "Gangsters are fighting in the \n" +
                "church, go there and stop them.";

            StartMissionMessage(0.1f, mission1);
        }
        else if (Application.loadedLevel == 10)
        {
            mission1 = "Gangsters are fighting in the National \n" +
                "Museum, go there and fight them.";

            StartMissionMessage(0.1f, mission1);
        }
        else if (Application.loadedLevel == 11)
        {
            mission1 = "Gangsters are shooting in upstate area, \n" +
               "shoot them to save the civilians.";

            StartMissionMessage(0.1f, mission1);
        }
        else if (Application.loadedLevel == 12)
        {
            mission1 = "Fly the helicopter to the roof of Moon \n" +
                "Mall and shoot gangsters firing from \n" +
                "roof.";

            StartMissionMessage(0.1f, mission1);
        }
        else if (Application.loadedLevel == 13)
        {
            mission1 = "Gangsters are robbing the National \n" +
                "Museum in lower downtown. stop \n" +
                "them.";

            StartMissionMessage(0.1f, mission1);
        }
        else if (Application.loadedLevel == 14)
        {
            mission1 = "Fly the police chopper to the roof of \n" +
                "Mr. Tom's house and shoot the thugs \n" +
                "before they plant the bomb.";

            StartMissionMessage(0.1f, mission1);
        }

        else if (Application.loadedLevel == 15)
        {
            mission1 = "Gangsters are fighting in there \n" +
                "base, go there and knock them \n" +
                "out.";

            StartMissionMessage(0.1f, mission1);
        }
        else if (Application.loadedLevel == 16)
        {
            mission1 = "Gangsters are fighting in the National \n" +
                    "Museum, go there and punch them.";

            StartMissionMessage(0.1f, mission1);
        }
    }

    // Update is called once per frame
    void Update()
    {


    }

    public void StartMissionMessage(float showtime, string str)
    {
        // Stops any earlier typing chain so two chains don't both append letters, and the earlier
        // message's pending hide.
        StopAllCoroutines();
        CancelInvoke("DeActiveUIlable");
        letterIndex = 0;
        missionTextMesh.text = "";
        missionTextMesh.gameObject.SetActive(true);
        // This must be cleared here, because if it were left true from a finished message, the new
        // chain's first check would exit before typing anything.
        isMissionTyping = false;
        StartCoroutine(MissionCorutine(showtime, str));
    }

    /// <summary>
    /// Types mission2 at a fixed 0.1 s per letter and hides it 5 s after completion rather than 2
    /// s.
    /// </summary>
    public void StartMissionMessage()
    {
        StopAllCoroutines();
        CancelInvoke("DeActiveUIlable");
        letterIndex = 0;
        missionTextMesh.text = "";
        missionTextMesh.gameObject.SetActive(true);
        isMissionTyping = false;
        StartCoroutine(MissionCorutine2(mission2));
    }

    /// <summary>
    /// Each link yields once, appends one letter, then starts a new link instead of looping; since
    /// every link runs on this component, StopAllCoroutines ends the chain. Example: a 10-letter
    /// string at t = 0.1 shows its letters from 0.1 s to 1.0 s. The eleventh link at 1.1 s plays
    /// the clip, adds nothing, sets the flag and schedules the hide for 3.1 s, and the twelfth link
    /// exits at once.
    /// </summary>
    IEnumerator MissionCorutine(float t, string str)
    {
        if (!isMissionTyping)
        {

            yield return new WaitForSeconds(t);
            audioSource.PlayOneShot(clip);
            missionOne(str);
            StartCoroutine(MissionCorutine(t, str));
        }
    }

    IEnumerator MissionCorutine2(string str)
    {
        if (!isMissionTyping)
        {

            yield return new WaitForSeconds(0.1f);
            audioSource.PlayOneShot(clip);
            missionTwo(str);
            StartCoroutine(MissionCorutine2(str));
        }
    }

    public void missionOne(string st)
    {
        // An empty string goes straight to completion on the first tick, so the clip plays once
        // before the hide is scheduled.
        if (letterIndex < st.Length)
        {

            missionTextMesh.text += st[letterIndex];
            letterIndex++;
        }

        else
        {
            isMissionTyping = true;
            // Invoke looks the method up by name, so this string must match DeActiveUIlable
            // exactly; renaming one without the other stops the hide without any compile error.
            Invoke("DeActiveUIlable", 2f);

        }
    }

    /// <summary>
    /// Identical to missionOne except for the 5 second hide delay.
    /// </summary>
    public void missionTwo(string st)
    {
        if (letterIndex < st.Length)
        {

            missionTextMesh.text += st[letterIndex];
            letterIndex++;
        }

        else
        {
            isMissionTyping = true;
            Invoke("DeActiveUIlable", 5f);

        }
    }

    /// <summary>
    /// Reached only through the delayed Invoke calls; StartMissionMessage cancels a pending one and
    /// reactivates the object for the next message.
    /// </summary>
    void DeActiveUIlable()
    {
        missionTextMesh.gameObject.SetActive(false);
    }
}
