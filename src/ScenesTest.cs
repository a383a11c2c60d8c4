/*
 * Wires four buttons, each passing its own ScenesType to LoadScenes, which switches on the value
 * with one case for each of the four types.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScenesTest : MonoBehaviour
{
    public Button skill;
    public Button equip;
    public Button config;
    public Button ui;

    void Start()
    {
        skill.onClick.AddListener(() => 
        {
            LoadScenes(ScenesType.SkillScenes);
        });
        equip.onClick.AddListener(() =>
        {
            LoadScenes(ScenesType.Equip);
        });
        config.onClick.AddListener(() =>
        {
            LoadScenes(ScenesType.Config);
        });
        ui.onClick.AddListener(() =>
        {
            LoadScenes(ScenesType.UI);
        });
    }

    void Update()
    {
        
    }

    void LoadScenes(ScenesType type)
    {
        switch (type)
        {
            case ScenesType.SkillScenes:

                break;
            case ScenesType.Equip:

                break;
            case ScenesType.Config:

                break;
            case ScenesType.UI:
                break;
        }
    }
}
