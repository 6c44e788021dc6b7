/*
 * Plays the intro video on Start and loads the next scene in build order when playback reaches its
 * end; if no VideoPlayer is assigned, it uses the one on the same object.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.SceneManagement;
using System.Collections;

public class PlayIntro : MonoBehaviour
{
    public VideoPlayer videoPlayer;

    void Start()
    {
        if (videoPlayer == null)
        {
            videoPlayer = GetComponent<VideoPlayer>();
        }
        videoPlayer.loopPointReached += OnVideoEnd;
        videoPlayer.Play();

    }
    void OnVideoEnd(VideoPlayer vp)
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);

    }
    private IEnumerator WaitForVideo(float seconds)
    {
        yield return new WaitForSeconds(2f);
    }
}
