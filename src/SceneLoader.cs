/*
 * Loads a scene asynchronously and shows its progress. The bar fills with the clamped load
 * progress, and the main image's alpha eases each frame toward a target that rises from 0.3333 at
 * zero progress to 1.2 at completion.
 */
using EasyMobile;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneLoader : MonoBehaviour
{

    [SerializeField] Image progressbarImage;

    [SerializeField] Image mainImage;

    AsyncOperation loadTask;

    float aTarget = 0.3333f;

    public void LoadScene(string sceneName)
    {
        UpdateView(0);
        loadTask = SceneManager.LoadSceneAsync(sceneName);
    }

    void UpdateView(float progress)
    {
        float prog = Mathf.Clamp(progress, 0, 1);
        progressbarImage.fillAmount = prog;

        aTarget = Mathf.Lerp(0.3333f, 1.2f, prog);
    }

    void Update()
    {
        if (loadTask != null)
        {
            if (loadTask.isDone) UpdateView(1);
            else UpdateView(loadTask.progress);
        }

        var c = mainImage.color;
        // At 60 fps, deltaTime × 30 is 0.5, so each frame closes half the gap between the alpha
        // and its target.
        c.a = Mathf.Lerp(c.a, aTarget, Time.deltaTime * 30);
        mainImage.color = c;
    }
}
