/*
 * Keeps one star background object alive across scene loads, using `GlobalHelper.keepObjectList`
 * to tell whether a later copy with the same name is already being kept.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class BgStarManager : MonoBehaviour
{
    public static BgStarManager instance;

    void Awake()
    {
        // A second copy is kept alive only when no object with its name is in the keep list yet; a
        // same-named copy is destroyed at once. The `return` skips the list add.
        if (instance)
        {
            if (GlobalHelper.keepObjectList.FindIndex(mObject => mObject.name == this.gameObject.name) == -1)
            {
                DontDestroyOnLoad(this.gameObject);
            }
            else
            {
                DestroyImmediate(this.gameObject);
                return;
            };
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        };
        GlobalHelper.keepObjectList.Add(gameObject);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Re-adopts this object if the static reference has been cleared.
        if (!instance)
        {
            instance = this;
        };
    }
}
