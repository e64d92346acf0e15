/*
 * Downloads the ad image in a Start coroutine, turns it into a sprite on ImageAd, and toggles
 * ImageAd and ButtonClose through Show. ShowRequest records the latest Show call, so a Show(true)
 * made while the download is running is applied again once the sprite is set.
 */
using UnityEngine;

public class CustomAdController : MonoBehaviour
{
    private string ImageUrl;
    public GameObject ImageAd;
    public GameObject ButtonClose;
    private bool ShowRequest;

    // Use this for initialization
    System.Collections.IEnumerator Start()
    {
        ShowRequest = false;
        ImageUrl = Constants.CustomAdsImageUrl;
        // With an empty URL nothing is downloaded, and the sprite keeps whatever the prefab
        // already had.
        if (!ImageUrl.Equals(string.Empty))
        {
            using (WWW www = new WWW(ImageUrl))
            {
                yield return www;
                // On a download error the coroutine ends here, leaving the sprite unchanged and
                // ignoring ShowRequest.
                if (!string.IsNullOrEmpty(www.error))
                {
                    yield break;
                }
                Texture2D texture = www.texture;
                // Pivot is the centre and 100 pixels make one unit, so a 400×200 texture becomes a
                // 4×2 unit sprite.
                ImageAd.GetComponent<SpriteRenderer>().sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
                Debug.Log("GameLog - Finish Load Custom Ad ");
                if (ShowRequest)
                {
                    Show(true);
                }
            }
        }
    }

    public void Show(bool show)
    {
        Debug.Log("GameLog - Request Show Custom Ad " + show);
        // Stored so the Start coroutine can reapply a pending show after the image arrives.
        ShowRequest = show;
        ImageAd.SetActive(show);
        ButtonClose.SetActive(show);
    }
}
