/*
 * Sets up the title screen. Awake marks the style as Title, creates the GameManager and
 * SoundManager singletons early, starts the title animation with blinking off, and hides EffectBS.
 */
using UnityEngine;

public class ManagerTitle : MonoBehaviour
{
    public UITexture m_label;
    public EffectBS m_bs;
    

    static ManagerTitle instance;
    /// <summary>
    /// Only searches the scene and returns null when no instance exists.
    /// </summary>
    public static ManagerTitle GetIns()
    {
        if(instance == null)
        {
            instance = (ManagerTitle)GameObject.FindObjectOfType(typeof(ManagerTitle));
        }
        return instance;
    }

    void Awake()
    {
        UserData.GameStyle = GameStyleDataAsset.Style.Title;
        GameManager.GetIns();
        SoundManager.GetIns();
        m_label.animation.Play();
        m_label.GetComponent<EffectBling>().enabled = false;
        m_bs.gameObject.SetActive(false);
    }
    
}
