/*
 * Drives a role's Spine visuals: two body graphics, sg1 used for Down and Right and sg2 for Up and
 * Left, plus a matching pair of wing graphics when the role has equipment in slot 6. InitAnimator
 * must run first; it adds the SkeletonGraphic components and starts coroutines that load a
 * character body with weapons, wings and face when Ulx is 0, or a monster skeleton chosen by Ulx
 * otherwise. RolePlayAnimator picks the graphic for a facing, mirrors it, changes its action
 * through AnimationManager and shows only that graphic. Any Spine event freezes the visible
 * graphics until the next non-hurt play call unfreezes them. SetRoleColor tints every graphic by
 * team, stealth and a selection check.
 */
using UnityEngine;
using Spine.Unity;
using DG.Tweening;

public class RoleAnimatorView : MonoBehaviour {

    SkeletonGraphic sg1;//右
    SkeletonGraphic sg2;//左

    SkeletonGraphic wings1;//右
    SkeletonGraphic wings2;//左

    SkeletonGraphic face;

    /// <summary>
    /// Cached by InitAnimator; wings1 and wings2 are only created when it is true, so every wings
    /// access below is guarded by it.
    /// </summary>
    bool isWings;

    /// <summary>
    /// Local position of sg1 after setup, used as the rest point that hurt shakes snap back to.
    /// </summary>
    Vector3 sg1Pos;
    public RoleBase role;
    /// <summary>
    /// Must run before any other member: it reads the RoleBase on the same object, adds
    /// SkeletonGraphic components to the named children and starts the asset-loading coroutines.
    /// </summary>
    public void InitAnimator()
    {
        role = GetComponent<RoleBase>();
        // role has to be assigned first, because IsWings scans role.myWeapon.
        isWings = IsWings();
        sg1 = transform.Find("Role").gameObject.AddComponent<SkeletonGraphic>();
        sg2 = transform.Find("Role2").gameObject.AddComponent<SkeletonGraphic>();
        // Type 1 roles draw the body, and below the wings, at 1.35 times scale.
        if (role.type == 1)
        {
            sg1.transform.localScale = new Vector3(1.35f, 1.35f, 1.35f);
            sg2.transform.localScale = new Vector3(1.35f, 1.35f, 1.35f);
        }
        if (isWings)
        {
            wings1 = transform.Find("wings1").gameObject.AddComponent<SkeletonGraphic>();
            wings2 = transform.Find("wings2").gameObject.AddComponent<SkeletonGraphic>();
            if (role.type == 1)
            {
                wings1.transform.localScale = new Vector3(1.35f, 1.35f, 1.35f);
                wings2.transform.localScale = new Vector3(1.35f, 1.35f, 1.35f);
            }
        }

        sg1Pos = sg1.transform.localPosition;
        // Ulx of 0 takes the character path with weapons, wings and a face; any other value loads
        // a monster skeleton looked up by Ulx.
        if (role.Ulx == 0)
        {
            face = transform.Find("FaceExpression").gameObject.AddComponent<SkeletonGraphic>();
            // Each callback runs only after its coroutine has loaded the asset, so weapons, the
            // first action and the event hook are applied then; the sg2 and wings2 callbacks
            // re-apply visibility for the current facing once loaded.
            StartCoroutine(AnimationManager.Instance.AddSkeletonGraphic(sg1, "1-rou", () =>
            {
                AnimationManager.Instance.SetMyWeapon(role.myWeapon, sg1, role.type);
                AnimationManager.Instance.SetFirstAct(sg1, role);
                sg1.AnimationState.Event += AnimationState_Event;
            }));
            StartCoroutine(AnimationManager.Instance.AddSkeletonGraphic(sg2, "2-rou", () =>
            {
                AnimationManager.Instance.SetMyWeapon2(role.myWeapon, sg2);
                sg2.AnimationState.Event += AnimationState_Event;
                SetRoleIsView(role.roleEnum);
            }));
            if (isWings)
            {
                string wingsName = PlayerManager.Instance.GetWingsName(role.GetWingsID());
                StartCoroutine(AnimationManager.Instance.AddSkeletonGraphic(wings1, "chi", () =>
                {
                    AnimationManager.Instance.SetFirstWingsAct(wings1, role, wingsName);
                    wings1.AnimationState.Event += AnimationState_Event;
                }, wingsName));
                StartCoroutine(AnimationManager.Instance.AddSkeletonGraphic(wings2, "chi", () =>
                {
                    wings2.AnimationState.Event += AnimationState_Event;
                    SetRoleIsView(role.roleEnum);
                }, wingsName+"_b"));
            }
            StartCoroutine(AnimationManager.Instance.AddSkeletonGraphic(face, "biaoqing", () =>
            {
                // The face graphic stays hidden until an expression is played on it.
                face.enabled = false;
            }));
        }
        else
        {
            string monsterSpineName = AnimationManager.Instance.GetMonsterName(role.Ulx);
            string monsterSpineAct = AnimationManager.Instance.GetMonsterAct(role.Ulx);
            string monsterSpineActSide = AnimationManager.Instance.GetMonsterAct(role.Ulx)+"_b";
            StartCoroutine(AnimationManager.Instance.AddSkeletonGraphic(sg1, monsterSpineName, () =>
            {
                AnimationManager.Instance.SetFirstMonsterAct(sg1, role);
                sg1.AnimationState.Event += AnimationState_Event;
            }, monsterSpineAct));
            StartCoroutine(AnimationManager.Instance.AddSkeletonGraphic(sg2, monsterSpineName, () =>
            {
                sg2.AnimationState.Event += AnimationState_Event;
                SetRoleIsView(role.roleEnum);
            }, monsterSpineActSide));
        }
    }

    /// <summary>
    /// Every action except Hurt first unfreezes the visible graphics; Hurt only shakes the graphic
    /// for the facing and leaves its freeze state as it was. Each call ends by showing only the
    /// graphic for the facing.
    /// </summary>
    public void RolePlayAnimator(RoleAnimation animator, int attackType, RoleEnum type)
    {
        switch (animator)
        {
            case RoleAnimation.Move://走
                GoOnAnimation();
                AnimatorProcess(attackType, type, AnimationName.Move, true);
                break;
            case RoleAnimation.Attack://攻击
                GoOnAnimation();
                AnimatorProcess(attackType, type, AnimationName.Attack, false);
                break;
            case RoleAnimation.Idle://待机
                GoOnAnimation();
                AnimatorProcess(attackType, type, AnimationName.Idle, true);
                break;
            case RoleAnimation.Hurt://受击
                GetHurtAct(type, sg1Pos);
                if (isWings)
                {
                    GetHurtWingsAct(type, sg1Pos);
                }
                break;
            case RoleAnimation.Died://死亡
                GoOnAnimation();
                AnimatorProcess(attackType, type, AnimationName.Die, false);
                break;
            case RoleAnimation.Defence://防守
                GoOnAnimation();
                AnimatorProcess(attackType, type, AnimationName.Defense, true);
                break;
            case RoleAnimation.PlayOn:
                GoOnAnimation();
                break;
        }
        SetRoleIsView(type);
    }


    public void GetHurtAct(RoleEnum roleType, Vector3 pos)
    {
        Transform player = GetSkeletonGraphic(roleType).transform;
        // Shakes for 0.5 seconds with strength 15, vibrato 10 and randomness 90, then puts the
        // graphic back at pos if the tween left it elsewhere.
        player.DOShakePosition(0.5f, 15, 10, 90, false).OnComplete(() =>
        {
            if (player.transform.localPosition != pos)
            {
                player.transform.localPosition = pos;
            }
        });
    }

    /// <summary>
    /// Same shake on the wings graphic for the facing; only valid when isWings, since the wings
    /// fields are otherwise unset.
    /// </summary>
    public void GetHurtWingsAct(RoleEnum roleType, Vector3 pos)
    {
        Transform player = GetWingsGraphic(roleType).transform;
        player.DOShakePosition(0.5f, 15, 10, 90, false).OnComplete(() =>
        {
            if (player.transform.localPosition != pos)
            {
                player.transform.localPosition = pos;
            }
        });
    }
    /// <summary>
    /// 获取转身状态
    /// </summary>
    /// <param name="type">role朝向</param>
    void AnimatorProcess(int attackType, RoleEnum type, AnimationName animationType, bool isLoop)
    {
        // The chosen graphic is mirrored for the facing before AnimationManager changes its
        // action.
        SkeletonGraphic temp = GetSkeletonGraphic(type);
        GetRoleTurn(type);

        // Only the character path moves the wings with the body; the monster path changes the body
        // graphic alone.
        if (role.Ulx == 0)
        {
            AnimationManager.Instance.ChangeAct(type, role, temp, attackType, animationType, isLoop);
            if (isWings)
            {
                SkeletonGraphic wings = GetWingsGraphic(type);
                AnimationManager.Instance.ChangeWingsAct(type, role, wings, attackType, animationType, isLoop);
            }
        }
        else
        {
            AnimationManager.Instance.ChangeMonsterAct(type, role, temp, attackType, animationType, isLoop);
        }
    }

    /// <summary>
    /// Handles Spine events from every loaded skeleton by freezing the first enabled body graphic
    /// and the first enabled wing graphic. SetRoleIsView enables at most one of each pair, so that
    /// is the visible one; if neither is enabled nothing freezes. The freeze holds until
    /// GoOnAnimation runs.
    /// </summary>
    private void AnimationState_Event(Spine.TrackEntry trackEntry, Spine.Event e)
    {
        if (sg1.enabled)
        {
            sg1.freeze = true;
        }
        else if (sg2.enabled)
        {
            sg2.freeze = true;
        }
        if (isWings)
        {
            if (wings1.enabled)
            {
                wings1.freeze = true;
            }
            else if (wings2.enabled)
            {
                wings2.freeze = true;
            }
        }
    }

    /// <summary>
    /// Undoes the freeze set by AnimationState_Event on the enabled graphic of each pair.
    /// </summary>
    void GoOnAnimation()
    {
        if (sg1.enabled)
        {
            sg1.freeze = false;
        }
        else if (sg2.enabled)
        {
            sg2.freeze = false;
        }
        if (isWings)
        {
            if (wings1.enabled)
            {
                wings1.freeze = false;
            }
            else if (wings2.enabled)
            {
                wings2.freeze = false;
            }
        }
    }

    /// <summary>
    /// Up and Left use sg2; Down, Right and any other value use sg1. GetWingsGraphic applies the
    /// same mapping to the wings.
    /// </summary>
    public SkeletonGraphic GetSkeletonGraphic(RoleEnum type)
    {
        switch (type)
        {
            case RoleEnum.Up:
                return sg2;
            case RoleEnum.Left:
                return sg2;
            case RoleEnum.Down:
                return sg1;
            case RoleEnum.Right:
                return sg1;
            default:
                return sg1;
        }
    }

    public SkeletonGraphic GetWingsGraphic(RoleEnum type)
    {
        switch (type)
        {
            case RoleEnum.Up:
                return wings2;
            case RoleEnum.Left:
                return wings2;
            case RoleEnum.Down:
                return wings1;
            case RoleEnum.Right:
                return wings1;
            default:
                return wings1;
        }
    }
    /// <summary>
    /// 获取需要转身
    /// </summary>
    /// <param name="type">方向</param>
    public void GetRoleTurn(RoleEnum type)
    {
        // Left and Right turn the graphic 180 degrees about Y to mirror it; Up and Down reset the
        // turn to 0. Any other value leaves the rotation as it was.
        switch (type)
        {
            case RoleEnum.Up:
                sg2.transform.localEulerAngles = new Vector3(0, 0, 0);
                if (isWings)
                {
                    wings2.transform.localEulerAngles = new Vector3(0, 0, 0);
                }
                break;
            case RoleEnum.Left:
                sg2.transform.localEulerAngles = new Vector3(0, 180, 0);
                if (isWings)
                {
                    wings2.transform.localEulerAngles = new Vector3(0, 180, 0);
                }
                break;
            case RoleEnum.Down:
                sg1.transform.localEulerAngles = new Vector3(0, 0, 0);
                if (isWings)
                {
                    wings1.transform.localEulerAngles = new Vector3(0, 0, 0);
                }
                break;
            case RoleEnum.Right:
                sg1.transform.localEulerAngles = new Vector3(0, 180, 0);
                if (isWings)
                {
                    wings1.transform.localEulerAngles = new Vector3(0, 180, 0);
                }
                break;
        }
    }

    /// <summary>
    /// Hides all graphics and turns off their raycast targets, then re-enables only the pair for
    /// the facing, and only when role.IsRoleSharedWarfog() returns true; otherwise the role stays
    /// fully hidden. Raycast targets are not turned back on here.
    /// </summary>
    public void SetRoleIsView(RoleEnum type)
    {
        sg1.enabled = false;
        sg2.enabled = false;
        sg1.raycastTarget = false;
        sg2.raycastTarget = false;
        if (isWings)
        {
            wings1.enabled = false;
            wings2.enabled = false;
            wings1.raycastTarget = false;
            wings2.raycastTarget = false;
        }
        if (role.IsRoleSharedWarfog())
        {
            GetSkeletonGraphic(type).enabled = true;
            if (isWings)
            {
                GetWingsGraphic(type).enabled = true;
            }
        }

    }

    /// <summary>
    /// Returns sg1 and sg2, followed by wings1 and wings2 when the role has wings, in that order.
    /// </summary>
    public SkeletonGraphic[] GetSkeletonGraphics()
    {
        if (isWings)
        {
            SkeletonGraphic[] temp = new SkeletonGraphic[4];
            temp[0] = sg1;
            temp[1] = sg2;
            temp[2] = wings1;
            temp[3] = wings2;
            return temp;
        }
        else
        {
            SkeletonGraphic[] temp = new SkeletonGraphic[2];
            temp[0] = sg1;
            temp[1] = sg2;
            return temp;
        }
    }

    /// <summary>
    /// For the own team: stealth plus a match of the current battle role's IsChioseKey on this
    /// role's terrainKey gives BanTouBlue, a match alone Blue, stealth alone BanTou, otherwise
    /// OldColor. For any other team, stealth gives QuanTou with or without a match, a match alone
    /// Red, otherwise OldColor.
    /// </summary>
    public void SetRoleColor()
    {
        if (role.IsMyTeam())
        {
            if (role.Buff.IsBuff(RoleBuff.Stealth) && BattleManager.Instance.roleBase.Skill.IsChioseKey(role.terrainKey))
            {
                SetChioseRoleColor(RoleColorType.BanTouBlue);
                return;
            }
            else if (BattleManager.Instance.roleBase.Skill.IsChioseKey(role.terrainKey))
            {
                SetChioseRoleColor(RoleColorType.Blue);
                return;
            }
            else if (role.Buff.IsBuff(RoleBuff.Stealth))
            {
                SetChioseRoleColor(RoleColorType.BanTou);
                return;
            }
            else
            {
                SetChioseRoleColor(RoleColorType.OldColor);
                return;
            }
        }
        else
        {
            if (role.Buff.IsBuff(RoleBuff.Stealth) && BattleManager.Instance.roleBase.Skill.IsChioseKey(role.terrainKey))
            {
                SetChioseRoleColor(RoleColorType.QuanTou);
                return;

            }
            else if (BattleManager.Instance.roleBase.Skill.IsChioseKey(role.terrainKey))
            {
                SetChioseRoleColor(RoleColorType.Red);
                return;
            }
            else if (role.Buff.IsBuff(RoleBuff.Stealth))
            {
                SetChioseRoleColor(RoleColorType.QuanTou);
                return;
            }
            else
            {
                SetChioseRoleColor(RoleColorType.OldColor);
                return;
            }

        }
    }

    /// <summary>
    /// Applies one tint to both body graphics and, when present, both wing graphics.
    /// </summary>
    void SetChioseRoleColor(RoleColorType type)
    {
        ChioseColor(sg1, type);
        ChioseColor(sg2, type);
        if (isWings)
        {
            ChioseColor(wings1, type);
            ChioseColor(wings2, type);
        }
    }

    void ChioseColor(SkeletonGraphic temp, RoleColorType type)
    {
        switch (type)
        {
            case RoleColorType.BanTou:
                SetBanTou(temp);
                break;
            case RoleColorType.BanTouBlue:
                SetBanTouBlue(temp);
                break;
            case RoleColorType.Blue:
                SetBlue(temp);
                break;
            case RoleColorType.OldColor:
                SetOldColor(temp);
                break;
            case RoleColorType.QuanTou:
                SetQuanTou(temp);
                break;
            case RoleColorType.Red:
                SetRedColor(temp);
                break;
        }
    }

    void SetBanTouBlue(SkeletonGraphic temp)
    {
        // Same RGB as SetBlue, at half alpha.
        temp.color = new Color(0.32941176470588235294117647058824f, 0.7490196078431372549019607843137f, 1f, 0.5f);
    }

    void SetBlue(SkeletonGraphic temp)
    {
        temp.color = new Color(0.32941176470588235294117647058824f, 0.7490196078431372549019607843137f, 1f, 1f);
    }

    void SetBanTou(SkeletonGraphic temp)
    {
        // White at alpha 153/255, which is 0.6.
        temp.color = new Color(1, 1, 1, 153f / 255f);
    }
    void SetQuanTou(SkeletonGraphic temp)
    {
        // Fully transparent white.
        temp.color = new Color(1, 1, 1, 0);
    }
    void SetOldColor(SkeletonGraphic temp)
    {
        temp.color = new Color(1, 1, 1, 1);
    }

    void SetRedColor(SkeletonGraphic temp)
    {
        // Keeps red and halves green and blue.
        temp.color = new Color(1, 0.5f, 0.5f, 1);        
    }

    /// <summary>
    /// Stops at the first equipment entry with pos 6; an empty list gives false. GetIsWings returns
    /// the value cached at init instead of scanning again.
    /// </summary>
    public bool IsWings()
    {
        for (int i = 0; i < role.myWeapon.Count; i++)
        {
            if (role.myWeapon[i].pos == 6)
            {
                return true;
            }
        }
        return false;
    }

    public bool GetIsWings()
    {
        return isWings;
    }

    public SkeletonGraphic GetSg1()
    {
        return sg1;
    }

    public SkeletonGraphic GetSg2()
    {
        return sg2;
    }

    void OnDestroy()
    {

    }

}
