/*
 * Opens the home page through the shared MainController when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;
using Honeti;
using DG.Tweening;

public class MainSceneController : MonoBehaviour
{
    void Start ()
	{
		MainController.instance.GamePrepare (0);
	}

    void Update ()
	{
	}
}
