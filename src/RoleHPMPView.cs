/*
 * Sets up a role's overhead bars and labels. InitHpMp shows one of three bar sets, My for the
 * local user, Friend for the same sub-team and Enemy otherwise. It then caches that set's Hp, Mp,
 * HpTouMing and Max images with the shared level and name texts, and fills them from the role. The
 * setters only write a fill or a text, so callers pass fractions already scaled to 0–1.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
public class RoleHPMPView : MonoBehaviour
{
    GameObject my;
    GameObject friend;
    GameObject enemy;
    GameObject current;
    Image hp;
    Image mp;
    Image hpTouMing;
    Image max;
    Text lv;
    Text roleName;
    RoleBase role;
    // Use this for initialization
    public void InitHpMp()
    {
        role = GetComponent<RoleBase>();
        my = transform.Find("HpMp/My").gameObject;
        friend = transform.Find("HpMp/Friend").gameObject;
        enemy = transform.Find("HpMp/Enemy").gameObject;
        if (role.id == PlayerManager.Instance.user.id)
        {
            my.SetActive(true);
            friend.SetActive(false);
            enemy.SetActive(false);
            current = my;

        }
        else if (role.SubTeam == PlayerManager.Instance.GetRoleInfo(PlayerManager.Instance.user.id).subteam)
        {
            my.SetActive(false);
            friend.SetActive(true);
            enemy.SetActive(false);
            current = friend;
        }
        else
        {
            my.SetActive(false);
            friend.SetActive(false);
            enemy.SetActive(true);
            current = enemy;
        }
        hp = current.transform.Find("Hp").GetComponent<Image>();
        mp = current.transform.Find("Mp").GetComponent<Image>();
        // Roles with Ulx above 0 hide the Mp bar.
        if (role.Ulx > 0)
        {
            mp.enabled = false;
        }
        lv = transform.Find("HpMp/Text/Lv").GetComponent<Text>();
        roleName = transform.Find("HpMp/Text/Name").GetComponent<Text>();
        hpTouMing = current.transform.Find("HpTouMing").GetComponent<Image>();
        max = current.transform.Find("Max").GetComponent<Image>();
        // The float casts avoid integer division, so 30 of 120 gives 0.25, not 0. A zero maximum
        // gives a non-finite float instead of an exception.
        SetHp((float)role.Hp / (float)role.MaxHp);
        SetMp((float)role.Mp / (float)role.MaxMp);
        SetTouMing((float)role.Hp / (float)role.MaxHp);
        SetLv(role.RoleLevel);
        SetName(role.roleName);

        // SetViewUI runs only once the battle has a current roleBase.
        if (BattleManager.Instance.roleBase != null)
        {
            role.SetViewUI();
        }
    }

    /// <summary>
    /// Hides or shows only the chosen bar set, along with the level and name texts.
    /// </summary>
    public void SetRoleUI(bool isTrue)
    {
        current.SetActive(isTrue);
        lv.enabled = isTrue;
        roleName.enabled = isTrue;
    }

    public void SetHp(float amount)
    {
        hp.fillAmount = amount;
    }

    public void SetMp(float amount)
    {
        mp.fillAmount = amount;
    }

    public void SetTouMing(float amount)
    {
        hpTouMing.fillAmount = amount;
    }

    public void SetLv(int lv)
    {
        this.lv.text = lv.ToString();
    }

    public void SetName(string _roleName)
    {
        roleName.text = _roleName;
    }

    void OnDestroy()
    {

    }
}
