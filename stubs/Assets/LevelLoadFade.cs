// Stand-in for the LevelLoadFade asset: a screen fade with nothing to draw; its object goes when done.
using System.Collections;
using UnityEngine;

public class LevelLoadFade : MonoBehaviour
{
    public void FadeAndLoadLevel(Color fadeColor, float fadeLength, bool fadeIn)
    {
        StartCoroutine(Fade(fadeLength));
    }

    IEnumerator Fade(float fadeLength)
    {
        yield return new WaitForSeconds(fadeLength);
        Destroy(gameObject);
    }
}
