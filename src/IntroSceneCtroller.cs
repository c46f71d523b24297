/*
 * Positions the main camera and sets screen metrics when this scene starts.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class IntroSceneCtroller : MonoBehaviour
{
    void Start()
    {
		GlobalGameHelper.SetCamera();
    }

    void Update()
    {
       
    }
}
