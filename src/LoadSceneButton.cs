/*
 * A UI click handler that forwards to SceneLoader.Instance to load a chosen scene index, load the
 * next scene, or reload, depending on loadSceneType.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LoadSceneButton : MonoBehaviour, IPointerClickHandler
{
    public enum LoadSceneType{
        Index, 
        Next,
        Reload,
    }


    public LoadSceneType loadSceneType = LoadSceneType.Index;
    /// <summary>
    /// Read only when loadSceneType is Index; the Next and Reload modes ignore it.
    /// </summary>
    public int sceneIndex;

    public void OnPointerClick(PointerEventData eventData)
    {
        switch (loadSceneType)
        {
            case LoadSceneType.Index:
                SceneLoader.Instance.LoadScene(sceneIndex);
                break;
            case LoadSceneType.Next:
                SceneLoader.Instance.LoadNextScene();
                break;
            case LoadSceneType.Reload:
                SceneLoader.Instance.ReloadScene();
                break;
        }
    }
}
