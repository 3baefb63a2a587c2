/*
 * Builds a share message at Start from the store IDs and name held by the "GameFunctions" object.
 * It sends the message either through the Android share chooser along with a PNG copy of sharePic,
 * or by opening a web or SMS share address with the text URL-escaped. socialMessage is set only in
 * Start, so sharing depends on Start having found GameFunctions.
 */
using UnityEngine;
using System.IO;

[System.SerializableAttribute]
public class Social : MonoBehaviour
{
    public Texture2D sharePic;
    private string socialMessage;
    private GameObject gameFunctions;

    public virtual void Start()
    {
        gameFunctions = GameObject.Find("GameFunctions");
        string gPlay = "https://play.google.com/store/apps/details?id=" + gameFunctions.GetComponent<GameFunctions>().androidID;
        string iTune = "https://itunes.apple.com/app/id" + gameFunctions.GetComponent<GameFunctions>().iTunesID;

        // A non-empty bitlyAndroid or bitlyIOS value replaces the store address built for that
        // platform.
        if (gameFunctions.GetComponent<GameFunctions>().bitlyAndroid != string.Empty)
            gPlay = gameFunctions.GetComponent<GameFunctions>().bitlyAndroid;
        if (gameFunctions.GetComponent<GameFunctions>().bitlyIOS != string.Empty)
            iTune = gameFunctions.GetComponent<GameFunctions>().bitlyIOS;

        socialMessage = "Check out this game: '" + gameFunctions.GetComponent<GameFunctions>().gameName + "'\n\nAndroid: " + gPlay + "\niPhone/iPad: " + iTune;
        // With isAmasonStore set, the whole message is replaced by one store line built from
        // androidID, which drops both links above.
        if (gameFunctions.GetComponent<GameFunctions>().isAmasonStore)
            socialMessage = "New Cool Game: '" + gameFunctions.GetComponent<GameFunctions>().gameName + "' , Amazon Store: https://www.amazon.com/gp/mas/dl/android?p=" + gameFunctions.GetComponent<GameFunctions>().androidID;

    }

    public virtual void openNativeShare() 
    {
		UnityEngine.Analytics.Analytics.CustomEvent( "Share-PressedShareButton" );
        // The pixels are copied into a new ARGB32 texture before EncodeToPNG. GetPixels requires
        // sharePic to be marked readable in its import settings.
        Texture2D tex = new Texture2D(sharePic.width, sharePic.height, TextureFormat.ARGB32, false);
        tex.SetPixels(0, 0, sharePic.width, sharePic.height, sharePic.GetPixels());
        tex.Apply();
        byte[] imgSafe = tex.EncodeToPNG();
        // The file is named after gameName in persistentDataPath and is overwritten on every
        // share.
        string pngPath = Application.persistentDataPath + "/" + GameObject.Find("GameFunctions").GetComponent<GameFunctions>().gameName + ".png";
        File.WriteAllBytes(pngPath, imgSafe);

        // Outside the editor, an ACTION_SEND intent is built through the Java bridge. It carries
        // the file URI, the message and gameName as subject, is wrapped in a chooser and is
        // started from the current activity. In the editor only the file is written.
        if (!Application.isEditor) {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", new object[] {
                intentClass.GetStatic<string>("ACTION_SEND")
            });
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", new object[] {
                "file://" + pngPath
            });
            intentObject.Call<AndroidJavaObject>("putExtra", new object[] {
                intentClass.GetStatic<string>("EXTRA_STREAM"),
                uriObject
            });
            intentObject.Call<AndroidJavaObject>("putExtra", new object[] {
                intentClass.GetStatic<string>("EXTRA_TEXT"),
                socialMessage
            });
            intentObject.Call<AndroidJavaObject>("putExtra", new object[] {
                intentClass.GetStatic<string>("EXTRA_SUBJECT"),
                gameFunctions.GetComponent<GameFunctions>().gameName
            });
            intentObject.Call<AndroidJavaObject>("setType", new object[] {
                "image/jpeg"
            });
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject playerActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", new object[] {
                intentObject,
                "Share MEEEE"
            });
            playerActivity.Call("startActivity", new object[] {
                jChooser
            });
        }
    }

    public virtual void fbButton()
    {
        shareOn("https://www.facebook.com/sharer/sharer.php?quote=");
    }

    public virtual void twButton()
    {
        shareOn("https://twitter.com/intent/tweet?text=");
    }

    public virtual void smsButton()
    {
        shareOn("sms:?body=");
    }

    public virtual void shareOn(string address)
    {
        // Escaping keeps the message's spaces, quotes and newlines from breaking the query: for
        // example, a space becomes %20 and a newline %0A.
        Application.OpenURL(address + System.Uri.EscapeDataString(socialMessage));
    }

    public virtual void rateButton() 
    {
        GameObject.Find("GameFunctions").SendMessage("rateButtonPressed");
    }

    public virtual void moreGames() 
    {
        GameObject.Find("GameFunctions").SendMessage("showOtherGames");
    }

}
