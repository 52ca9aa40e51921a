/*
 * Downloads an XML document from url, reads an icon address and a store link from it, then
 * downloads the icon into iconTexture and sets dataLoaded. The first instance is kept across scene
 * loads as Instance, yet every instance starts its own download in Awake.
 */
using System.Collections;
using UnityEngine;
using System.Xml;

public class ReadXMLData : MonoBehaviour
{
    public static ReadXMLData Instance;
    public string url;
    XmlDocument xmlDocLocal;
    XmlNodeList game;
    string gameIcon;
    public string playStoreLink;
    public Texture2D iconTexture;

    float seconds = 0;
    WWW www;
    public bool dataLoaded = false;

    private void Awake()
    {
        if (!Instance)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }

        StartCoroutine(ReadData());
    }

    IEnumerator ReadData()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            print("Internet not available");
            yield break;
        }

        www = new WWW(url);
        yield return www;
        // After the first attempt seconds is 15. Each failed attempt waits seconds before retrying
        // and adds 15, giving waits of 15, 30, 45 and 60 s. Once seconds passes 60 the loop stops,
        // so there are at most five requests.
        seconds += 15;

        while (!string.IsNullOrEmpty(www.error))
        {
            yield return new WaitForSeconds(seconds);

            www = new WWW(url);
            yield return www;
            seconds += 15;
            if (seconds > 60)
            {
                break;
            }

        }

        if (string.IsNullOrEmpty(www.error))
        {
            print("Loaded XML Data");
        }
        else
        {
            print("Unable to Load XML Data");
            yield break;
        }

        xmlDocLocal = new XmlDocument();
        xmlDocLocal.XmlResolver = null;
        xmlDocLocal.LoadXml(www.text);
        game = xmlDocLocal.SelectNodes("Game");

        // If several nodes match, the last one's values win.
        foreach (XmlNode xn in game)
        {
            gameIcon = xn.SelectSingleNode("GameIcon").InnerText;
            playStoreLink = xn.SelectSingleNode("PlayStoreLink").InnerText;
        }

        WWW iconURL = new WWW(gameIcon);
        // This 1×1 placeholder remains if the icon download fails; on success it is destroyed and
        // replaced by the decoded image.
        iconTexture = new Texture2D(1, 1);
        while (!iconURL.isDone)
            yield return null;

        if (!string.IsNullOrEmpty(iconURL.error))
        {
            Debug.Log("Icon Download failed");
        }
        else
        {
            Debug.Log("Icon Download succes");
            Destroy(iconTexture);
            iconTexture = new Texture2D(1, 1);
            iconTexture.LoadImage(iconURL.bytes);
            iconTexture.Apply();
        }

        // Set once the XML is parsed, even if the icon failed.
        dataLoaded = true;
    }

}
