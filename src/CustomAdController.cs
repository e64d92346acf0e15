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
        if (!ImageUrl.Equals(string.Empty))
        {
            using (WWW www = new WWW(ImageUrl))
            {
                yield return www;
                ImageAd.GetComponent<SpriteRenderer>().sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f), 100);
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
        ShowRequest = show;
        ImageAd.SetActive(show);
        ButtonClose.SetActive(show);
    }
}
