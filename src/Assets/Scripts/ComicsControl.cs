/*
 * Plays one or two comic sequences in a row, then loads the map scene. Start runs a coroutine on
 * the first entry. The coroutine shows each page in turn and waits on the page's timer or on a tap
 * that sets NextPage. It then shows the end image and either hands over to the second entry or
 * leaves for the map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ComicsControl : MonoBehaviour
{

    [SerializeField] bool IsEndComic;

    [Space(7.0f)]
    [SerializeField] ComicsControl_Support.ComicData[] ComicData;

    bool NextPage;
    bool isEnd;

    void Start()
    {
        StartCoroutine(ComicActive(ComicData[0]));
    }
    private void OnEnable()
    {
        ADS.HideBanner();
    }
    /// <summary>
    /// Waits on each page by polling every 0.1 s, so a 2 s timer ends after about 20 polls, or
    /// sooner if a tap arrives. TimersBetweenPages needs at least as many entries as Pages.
    /// </summary>
    IEnumerator ComicActive(ComicsControl_Support.ComicData ComicData)
    {
        float waitTime = 0;
        float delay = 0.1f;
        NextPage = false;

        for (int i = 0; i < ComicData.Pages.Length; i++)
        {
            ComicData.Pages[i].SetActive(true);
            while ((waitTime < ComicData.TimersBetweenPages[i]) && (NextPage == false))
            {
                yield return new WaitForSeconds(delay);
                waitTime += delay;
            }
            waitTime = 0; NextPage = false;
            yield return null;
        }
        ComicData.EndImage.SetActive(true);
        yield return new WaitForSeconds(1.5f);

        if (IsEndComic)
        {
            LoadMap();
            Destroy(gameObject);
        }
        else if (!IsEndComic && (ComicData.ComicGO != this.ComicData[1].ComicGO))
        {
            ComicData.ComicGO.SetActive(false);
            this.ComicData[1].ComicGO.SetActive(true);
            StartCoroutine(ComicActive(this.ComicData[1]));
        }
        else
        {
            LoadMap();
            Destroy(gameObject);
        }
    }


    public void OnClick_NextPageToTrue()
    {
        NextPage = true;
    }
    void LoadMap()
    {
        LoadSceneOverride.LoadScene(ScenesKeeper.instance.Map);
    }
}

namespace ComicsControl_Support
{
    [System.Serializable]
    public class ComicData
    {
        public GameObject[] Pages;
        public float[] TimersBetweenPages;
        public GameObject EndImage;
        public GameObject ComicGO;
    }
}
