/*
 * Reveals MyString in a Text component one character at a time. After a one-second pause the text
 * is cleared, then a letter is added every typingSpeed seconds, and each letter may play a typing
 * sound. A run starts on enable or through AutoTypingCalling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class AutoTyping : MonoBehaviour
{

    public Text text;

    public float typingSpeed;
    public bool mainmenuSound;
    public bool gameplaySound;
    public string MyString = string.Empty;

    void Start()
    {

        Singleton<GameController>.Instance.A_Typing = this;

    }

    // Update is called once per frame
    void Update()
    {

    }
    void Awake()
    {


    }

    void OnEnable()
    {

        StartCoroutine(AutoType(typingSpeed));
    }

    public void AutoTypingCalling()
    {
        StartCoroutine(AutoType(typingSpeed));
    }



    IEnumerator AutoType(float TypingSpeed)
    {
        

        yield return new WaitForSeconds(1.0f);
        text.text = string.Empty;




        // MyString is read only after the pause, so text assigned during that second is what gets
        // typed. For example, 20 letters at typingSpeed 0.05 finish about 2 seconds after the
        // start.
        foreach (char letter in MyString.ToCharArray())
        {
            text.text += letter;
            if (SoundControl.isSoundOn() && mainmenuSound)
            {
                Singleton<GameController>.Instance.soundControl.mainMenuSoundManager.PlayOneShot(Singleton<GameController>.Instance.soundControl.typingSound);

            }
            if (SoundControl.isSoundOn() && gameplaySound)
            {
                Singleton<GameController>.Instance.GS_Controller.gamePlaySounds.PlayOneShot(Singleton<GameController>.Instance.GS_Controller.typingSound);
            }
            yield return new WaitForSeconds(TypingSpeed);
        }

        StopCoroutine("AutoType");
    }
}
