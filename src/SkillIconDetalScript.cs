/*
 * Drives one skill icon in a grid: it shows the skill's level as stars, lights any of four
 * coloured intensify markers, and shows a lock overlay with a grey material for locked skills.
 * InitPos caches the child components, so it must run before Init, Refresh or any setter, because
 * they all use those cached references. When the icon's toggle turns on, it broadcasts the stored
 * id, level, intensify values and icon Image through MsgCenter so a detail view can show them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillIconDetalScript : MonoBehaviour
{
    public int id;
    int level;
    int currentIntensify;
    List<int> allIntensify;
    Image red;
    Image yellow;
    Image blue;
    Image green;
    Image isUnlocked;
    Image icon;
    Toggle choose;

    /// <summary>
    /// Holds the material the Image starts with. Locked skills get it back, while unlocked ones set
    /// the material to null so the default UI material is used.
    /// </summary>
    Material toGrey;

    Image[] levelStars;

    void Start()
    {
    }

    /// <summary>
    /// Only a toggle turning on sends the message. Turning off, as when another icon in the same
    /// group is picked, sends nothing.
    /// </summary>
    private void ChooseSkill(bool arg0)
    {
        if (arg0)
        {
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgKey.MSG_UI_ShowSkillDetal, id, level, currentIntensify, allIntensify, icon));
        }
    }

    public void InitPos()
    {
        red = transform.Find("DetalIcon/red").GetComponent<Image>();
        yellow = transform.Find("DetalIcon/yellow").GetComponent<Image>();
        blue = transform.Find("DetalIcon/blue").GetComponent<Image>();
        green = transform.Find("DetalIcon/green").GetComponent<Image>();

        levelStars = transform.Find("StarGrid").GetComponentsInChildren<Image>();

        isUnlocked = transform.Find("lock").GetComponent<Image>();

        choose = GetComponent<Toggle>();
        // Joining the shared ToggleGroup found under "skillIconGrid" lets only one icon in the
        // grid be selected at a time.
        choose.group = GameObject.Find("skillIconGrid").GetComponent<ToggleGroup>();
        icon = GetComponent<Image>();
        toGrey = GetComponent<Image>().material;
        choose.onValueChanged.AddListener(ChooseSkill);
    }

    /// <summary>
    /// Does the same as Refresh, but also loads the icon sprite named "sk" plus the id, which
    /// Refresh leaves unchanged.
    /// </summary>
    public void Init(int Id, int firstid, int Level, int CurrentIntensify, List<int> AllIntensify, bool isunlock)
    {
        id = Id;
        level = Level;
        currentIntensify = CurrentIntensify;
        allIntensify = AllIntensify;
        icon.sprite = UIManager.Instance.ShowSprite("SkillIcon", "sk" + id, "Panel_RoleBase");

        SetLevel(Level);
        SetIntensify(AllIntensify);
        if (isunlock)
        {
            isUnlocked.gameObject.SetActive(false);
            icon.material = null;
        }
        else
        {
            isUnlocked.gameObject.SetActive(true);
            icon.material = toGrey;
        }
    }
    public void Refresh(int Id, int firstid, int Level, int CurrentIntensify, List<int> AllIntensify, bool isunlock)
    {
        id = Id;
        level = Level;
        currentIntensify = CurrentIntensify;
        allIntensify = AllIntensify;
        SetLevel(Level);
        SetIntensify(AllIntensify);
        if (isunlock)
        {
            isUnlocked.gameObject.SetActive(false);
            icon.material = null;
        }
        else
        {
            isUnlocked.gameObject.SetActive(true);
            icon.material = toGrey;
        }
    }

    /// <summary>
    /// All stars are switched back on, then the first 5 - level are hidden. Level 3 hides stars 0
    /// and 1 and leaves the rest, and level 5 or more hides none. levelStars therefore needs at
    /// least 5 - level entries.
    /// </summary>
    public void SetLevel(int Level)
    {
        level = Level;
        ClearLevel();
        for (int i = 0; i < 5 - level; i++)
        {
            levelStars[i].gameObject.SetActive(false);
        }
    }

    public void ClearLevel()
    {
        for (int i = 0; i < levelStars.Length; i++)
        {
            levelStars[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// A non-empty list is read at indexes 0 to 3, one per colour in the order red, yellow, blue,
    /// green, so it must then hold at least four entries. A value of 1 lights that colour, and an
    /// empty list leaves all four hidden.
    /// </summary>
    public void SetIntensify(List<int> AllIntensify)
    {
        allIntensify = AllIntensify;
        ClearIntensify();
        if (AllIntensify.Count > 0)
        {
            if (AllIntensify[0] == 1)
            {
                red.gameObject.SetActive(true);
            }
            if (AllIntensify[1] == 1)
            {
                yellow.gameObject.SetActive(true);
            }
            if (AllIntensify[2] == 1)
            {
                blue.gameObject.SetActive(true);
            }
            if (AllIntensify[3] == 1)
            {
                green.gameObject.SetActive(true);
            }
        }
    }

    public void ClearIntensify()
    {
        red.gameObject.SetActive(false);
        yellow.gameObject.SetActive(false);
        blue.gameObject.SetActive(false);
        green.gameObject.SetActive(false);
    }

    /// <summary>
    /// Lights only the single colour matching current, from 1 (red) to 4 (green). Any other value
    /// leaves all four markers hidden.
    /// </summary>
    public void SetCurrentIntensify(int current)
    {
        currentIntensify = current;
        ClearIntensify();
        if (currentIntensify == 1)
        {
            red.gameObject.SetActive(true);
        }
        else if (currentIntensify == 2)
        {
            yellow.gameObject.SetActive(true);
        }
        else if (currentIntensify == 3)
        {
            blue.gameObject.SetActive(true);
        }
        else if (currentIntensify == 4)
        {
            green.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Caps the level at 5 before redrawing, so calling this on a skill already at 5 repaints the
    /// same stars.
    /// </summary>
    public void LevelUp()
    {
        if (level < 5)
            level += 1;
        SetLevel(level);
    }

    public void ShowIsUnlocked(bool isUnlock)
    {
        if (isUnlock)
        {
            isUnlocked.gameObject.SetActive(false);
            icon.material = null;
        }
        else
        {
            isUnlocked.gameObject.SetActive(true);
            icon.material = toGrey;
        }
    }
}
