/*
 * Loads Spine skeleton, atlas, texture and animator-controller asset bundles by name into per-kind
 * caches, builds runtime SkeletonDataAssets from them for SkeletonGraphic components, and plays
 * role, wings and monster animations on track 0. Animation names are composed from the action,
 * attack types and a facing digit, or from monster sheet strings. Equipment methods rewrite slot
 * setup attachments and then re-initialize the skeleton so they show. LoadSkeletonDataAsset must
 * have filled the caches before AddSkeletonGraphic or CreatSkeletonDataAsset can find anything.
 * ClearAll, which also runs on destroy, unloads every cached bundle together with everything
 * loaded from it.
 */
using LitJson;
using protobuf;
using SGF;
using SGPropClass;
using Spine;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnimationManager : ManagerBase
{
    /// <summary>
    /// Assigned in Awake, so it stays null until this component has awakened, and a second instance
    /// that awakens later replaces the first.
    /// </summary>
    public static AnimationManager Instance;
    public const string HPAnimationLeft = "Hp_Left", MPAnimationLeft = "Mp_Left", HPAnimationRight = "Hp_Right", MPAnimationRight = "Mp_Right", AnimationCrit = "Crit", AnimationCash = "Cash";//HP/MP数字动画控制器名

    /// <summary>
    /// Skeleton data bundles, keyed by name plus textChangeName. The next three caches are keyed by
    /// the bare name.
    /// </summary>
    SingletonDictionary<AssetBundle> textAssetMgr = new SingletonDictionary<AssetBundle>();           //动画读取管理器
    SingletonDictionary<AssetBundle> atlasAssetMgr = new SingletonDictionary<AssetBundle>();           //动画读取管理器
    SingletonDictionary<AssetBundle> atlasMgr = new SingletonDictionary<AssetBundle>();                //动画读取管理器
    SingletonDictionary<AssetBundle> atlasTextAssetMgr = new SingletonDictionary<AssetBundle>();       //动画读取管理器

    /// <summary>
    /// Controller bundles, keyed by a name from either list given to LoadSkeletonDataAsset.
    /// </summary>
    SingletonDictionary<AssetBundle> controllerMgr = new SingletonDictionary<AssetBundle>();           //动画控制器读取（1玩家技能动作）

    /// <summary>
    /// Filled only by LoadHpMpController and read only by GetController.
    /// </summary>
    SingletonDictionary<AssetBundle> hpMp = new SingletonDictionary<AssetBundle>();           //HPMP动画控制器读取

    /// <summary>
    /// Suffix for skeleton data keys. CreatSkeletonDataAsset also appends ".bytes" to the asset
    /// name: for "hero" the bundle key is "hero.skel" and the asset is "hero.skel.bytes".
    /// </summary>
    string textChangeName = ".skel";

    private void Awake()
    {
        Instance = this;
    }

    public void SendMsg(MsgBase msg)
    {
        // Only messages for AnimationManager are handled here; all others are sent on through
        // MsgCenter.
        if (msg.GetManager() == ManagerId.AnimationManager)
        {
            ProcessEvent(msg);
        }
        else
        {
            MsgCenter.Instance.SendToMsg(msg);
        }
    }

    /// <summary>
    /// Coroutine. Loads each kind of bundle only when its cache lookup gives null, then runs the
    /// callback. After the first yield all loading runs synchronously in the same frame. Entries in
    /// textName get every kind of bundle. Names of three characters or fewer skip the skeleton text
    /// and the controller, so "m1" gets only the atlas, texture and atlas-text bundles. Entries in
    /// textbName get only skeleton text and controller, for use as combined names in
    /// AddSkeletonGraphic.
    /// </summary>
    public IEnumerator LoadSkeletonDataAsset(string[] textName, Action action = null, string[] textbName = null)
    {
        // Yielding 0 resumes on the next frame, so nothing loads in the frame that starts the
        // coroutine.
        yield return 0;

        for (int i = 0; i < textName.Length; i++)
        {
            if (textAssetMgr.GetT(textName[i] + textChangeName) == null && textName[i].Length > 3)
            {
                textAssetMgr.AddTemp(textName[i] + textChangeName, AssetBundleManager.Instance.LoadText(textName[i] + textChangeName));
            }

            if (atlasAssetMgr.GetT(textName[i]) == null)
            {
                atlasAssetMgr.AddTemp(textName[i], AssetBundleManager.Instance.LoadAtlas(textName[i]));
            }
            if (atlasMgr.GetT(textName[i]) == null)
            {
                atlasMgr.AddTemp(textName[i], AssetBundleManager.Instance.LoadTexture(textName[i]));
            }
            if (atlasTextAssetMgr.GetT(textName[i]) == null)
            {
                atlasTextAssetMgr.AddTemp(textName[i], AssetBundleManager.Instance.LoadAtlasText(textName[i]));
            }

            if (controllerMgr.GetT(textName[i]) == null && textName[i].Length > 3)
            {
                controllerMgr.AddTemp(textName[i], AssetBundleManager.Instance.LoadController(textName[i]));
            }
        }

        if (textbName != null)
        {
            for (int i = 0; i < textbName.Length; i++)
            {
                if (textAssetMgr.GetT(textbName[i] + textChangeName) == null)
                {
                    textAssetMgr.AddTemp(textbName[i] + textChangeName, AssetBundleManager.Instance.LoadText(textbName[i] + textChangeName));
                }

                if (controllerMgr.GetT(textbName[i]) == null)
                {
                    controllerMgr.AddTemp(textbName[i], AssetBundleManager.Instance.LoadController(textbName[i]));
                }
            }
        }

        // Runs only after both lists have been processed.
        if (action != null)
        {
            action.Invoke();
        }
    }

    /// <summary>
    /// 加载战斗HP控制器
    /// </summary>
    /// <param name="name"></param>
    public void LoadHpMpController(string name)
    {
        // Loads the controller bundle only when the name is not cached yet, so repeated calls
        // reuse the first bundle.
        if (hpMp.GetT(name) == null)
        {
            hpMp.AddTemp(name, AssetBundleManager.Instance.LoadControllerAnimator(name));
        }
    }

    /// <summary>
    /// The bundle key and the asset name are the same string. Gives null when LoadHpMpController
    /// has not been called for this name or the cache was cleared.
    /// </summary>
    public RuntimeAnimatorController GetController(string name)
    {
        if (hpMp.GetT(name) != null)
        {
            return hpMp.GetT(name).LoadAsset<RuntimeAnimatorController>(name);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 清除所有动画资源
    /// </summary>
    public void ClearAll()
    {
        ClearMgr(textAssetMgr);

        ClearMgr(atlasAssetMgr);
        ClearMgr(atlasMgr);
        ClearMgr(atlasTextAssetMgr);

        ClearMgr(controllerMgr);

        ClearMgr(hpMp);
    }

    /// <summary>
    /// Unload(true) also destroys the objects already loaded from each bundle, so textures,
    /// controllers and skeleton data built from them stop working. Clearing the dictionary
    /// afterwards lets the same names load again.
    /// </summary>
    void ClearMgr(SingletonDictionary<AssetBundle> mgr)
    {
        foreach (var item in mgr.GetTemp().Values)
        {
            if (item != null)
            {
                item.Unload(true);
            }
        }
        mgr.Clear();
    }

    /// <summary>
    /// Coroutine that builds a new skeleton for a UI graphic from cached bundles. A new material
    /// with the Spine/Skeleton shader is made on every call. The texture comes from the bundle
    /// keyed textName. The controller bundle is keyed textName + monsterName, but the asset inside
    /// it is named textName. With "hero" and "m3", the bundle is "herom3" and the asset is "hero".
    /// Missing bundles leave the texture or controller unset.
    /// </summary>
    public IEnumerator AddSkeletonGraphic(SkeletonGraphic temp, string textName, Action action = null, string monsterName = "")
    {
        var mat = new Material(Shader.Find("Spine/Skeleton"));

        RuntimeAnimatorController con = null;

        if (atlasMgr.GetT(textName))
        {
            mat.mainTexture = atlasMgr.GetT(textName).LoadAsset<Texture>(textName);
        }

        if (controllerMgr.GetT(textName + monsterName))
        {
            con = controllerMgr.GetT(textName + monsterName).LoadAsset<RuntimeAnimatorController>(textName);
        }

        // Passing monsterName makes the skeleton data also come from the combined name, while the
        // atlas stays keyed by textName alone.
        temp.skeletonDataAsset = CreatSkeletonDataAsset(textName, mat, monsterName);

        AnimationStateData data = temp.skeletonDataAsset.GetAnimationStateData();
        // Every pair of animations without an explicit mix crossfades over 0.2 seconds.
        data.defaultMix = 0.2f;

        temp.skeletonDataAsset.controller = con;

        // Initialize(true) rebuilds the skeleton from the new data asset, replacing whatever the
        // graphic showed before.
        temp.raycastTarget = false;
        temp.Initialize(true);

        // The callback waits a fixed second after initialization, whether or not anything else has
        // finished.
        yield return new WaitForSeconds(1);
        if (action != null)
        {
            action.Invoke();
        }
    }

    /// <summary>
    /// Looks up the skeleton text under textName + textName1 + ".skel" and the atlas under
    /// textName. The atlas text and material are replaced only when the atlas-text bundle is also
    /// cached. Either input may stay null when its bundle is missing, and it is passed on as null.
    /// </summary>
    public SkeletonDataAsset CreatSkeletonDataAsset(string textName, Material mat, string textName1 = "")
    {
        TextAsset skeletonJson = null;
        AtlasAsset atlasAsset = null;

        if (textAssetMgr.GetT(textName + textName1 + textChangeName))
        {
            skeletonJson = textAssetMgr.GetT(textName + textName1 + textChangeName).LoadAsset<TextAsset>(textName + textName1 + textChangeName + ".bytes");
        }

        if (atlasAssetMgr.GetT(textName))
        {
            atlasAsset = atlasAssetMgr.GetT(textName).LoadAsset<AtlasAsset>(textName);

            if (atlasTextAssetMgr.GetT(textName))
            {
                atlasAsset.atlasFile = atlasTextAssetMgr.GetT(textName).LoadAsset<TextAsset>(textName);
                // The first atlas material becomes the one built by the caller, so the atlas
                // renders with the texture set there.
                atlasAsset.materials[0] = mat;
            }
        }

        // The true argument asks for immediate initialization. 0.005 is the scale applied to
        // skeleton units.
        return SkeletonDataAsset.CreateRuntimeInstance(skeletonJson, atlasAsset, true, 0.005f);
    }

    /// <summary>
    /// 改变行为动作
    /// </summary>
    /// <param name="type">角色朝向</param>
    /// <param name="info">角色属性</param>
    /// <param name="player">骨骼动画</param>
    /// <param name="attackType">角色攻击类型</param>
    /// <param name="act">动作</param>
    /// <param name="isloop">是否循环</param>
    /// <param name="action">回调</param>
    public void ChangeAct(RoleEnum type, RoleInfo info, SkeletonGraphic player, int attackType, AnimationName act, bool isloop, Action action = null)
    {
        // Facing digit from the role direction. For example Down gives "1".
        string dic = GetActDic(type);

        string actName = GetRoleAct(act, attackType, info, dic);

        // A graphic that was never initialized has no AnimationState, so it is initialized first
        // to avoid a null reference.
        if (player.AnimationState == null)
        {
            player.Initialize(true);
        }
        // SetAnimation on track 0 replaces whatever is playing there rather than queuing.
        player.AnimationState.SetAnimation(0, actName, isloop);

        // For death, Down and Right facings hide all four eye slots by setting alpha to 0. Then,
        // whatever the facing, the looping "_eye" variant of the same name is queued to follow. A
        // die name X is followed by "X_eye".
        if (act == AnimationName.Die)
        {
            if (type == RoleEnum.Down || type == RoleEnum.Right)
            {
                player.Skeleton.FindSlot("1body_eye2").SetColor(new Color(1, 1, 1, 0));
                player.Skeleton.FindSlot("1body_eye").SetColor(new Color(1, 1, 1, 0));
                player.Skeleton.FindSlot("2body_eye").SetColor(new Color(1, 1, 1, 0));
                player.Skeleton.FindSlot("2body_eye2").SetColor(new Color(1, 1, 1, 0));
            }
            player.AnimationState.AddAnimation(0, actName + "_eye", true, 0);
        }

        if (action != null)
        {
            action.Invoke();
        }
    }

    /// <summary>
    /// Same as ChangeAct, but the name is prefixed with "chi", the wings name and "_". There is no
    /// death eye handling.
    /// </summary>
    public void ChangeWingsAct(RoleEnum type, RoleInfo info, SkeletonGraphic player, int attackType, AnimationName act, bool isloop, Action action = null)
    {
        string dic = GetActDic(type);

        string actName = GetRoleAct(act, attackType, info, dic, "chi" + PlayerManager.Instance.GetWingsName(info.GetWingsID()) + "_");

        if (player.AnimationState == null)
        {
            player.Initialize(true);
        }
        player.AnimationState.SetAnimation(0, actName, isloop);

        if (action != null)
        {
            action.Invoke();
        }
    }

    /// <summary>
    /// Takes the monster id from info.Ulx and replaces track 0, like ChangeAct. The name comes from
    /// GetMonsterAct rather than GetRoleAct.
    /// </summary>
    public void ChangeMonsterAct(RoleEnum type, RoleInfo info, SkeletonGraphic player, int attackType, AnimationName act, bool isloop, Action action = null)
    {
        string actName = GetMonsterAct(info.Ulx, act, type);

        if (player.AnimationState == null)
        {
            player.Initialize(true);
        }
        player.AnimationState.SetAnimation(0, actName, isloop);

        if (action != null)
        {
            action.Invoke();
        }
    }

    /// <summary>
    /// Queues the monster animation behind the current one instead of replacing it. It uses a 0.1
    /// delay, where the role queue methods use 0.
    /// </summary>
    public void AddMonsterAct(RoleEnum type, RoleInfo info, SkeletonGraphic player, int attackType, AnimationName act, bool isloop, Action action = null)
    {
        string actName = GetMonsterAct(info.Ulx, act, type);

        if (player.AnimationState == null)
        {
            player.Initialize(true);
        }
        player.AnimationState.AddAnimation(0, actName, isloop, 0.1f);

        if (action != null)
        {
            action.Invoke();
        }
    }

    /// <summary>
    /// 增加行为动作
    /// </summary>
    /// <param name="type">角色朝向</param>
    /// <param name="info">角色属性</param>
    /// <param name="player">骨骼动画</param>
    /// <param name="attackType">角色攻击类型</param>
    /// <param name="isloop">是否循环</param>
    /// <param name="action">回调</param>
    public void AddAct(RoleEnum type, RoleInfo info, SkeletonGraphic player, int attackType, bool isloop, Action action = null)
    {
        // Always queues the attack animation, using the given attack type and facing.
        string act = GetRoleAct(AnimationName.Attack, attackType, info, GetActDic(type));
        if (player.AnimationState == null)
        {
            player.Initialize(true);
        }
        player.AnimationState.AddAnimation(0, act, isloop, 0);

        if (action != null)
        {
            action.Invoke();
        }
    }

    /// <summary>
    /// 增加行为动作
    /// </summary>
    /// <param name="player"></param>
    /// <param name="actNameAdd">添加的动画名称</param>
    /// <param name="isloop">是否循环播放</param>
    /// <param name="action">回调</param>
    public void AddActSj(SkeletonGraphic player, string actNameAdd, bool isloop, Action action = null)
    {
        // The caller supplies the full animation name; nothing is composed here.
        if (player.AnimationState == null)
        {
            player.Initialize(true);
        }
        player.AnimationState.AddAnimation(0, actNameAdd, isloop, 0);

        if (action != null)
        {
            action.Invoke();
        }
    }

    /// <summary>
    /// 设置默认动作
    /// </summary>
    /// <param name="player">骨骼动画</param>
    /// <param name="action">回调</param>
    public void SetFirstAct(SkeletonGraphic player, RoleInfo role, Action action = null)
    {
        if (player.AnimationState == null)
        {
            player.Initialize(true);
        }

        // RoleEnum.Null falls to the default facing "1", and attack type 0 is used. The name is
        // therefore the idle name + "_1_0_" + role.AttType + "_1", looping.
        player.AnimationState.SetAnimation(0, GetRoleAct(AnimationName.Idle, 0, role, GetActDic(RoleEnum.Null)), true);

        if (action != null)
        {
            action.Invoke();
        }
    }

    public void SetFirstWingsAct(SkeletonGraphic player, RoleInfo role, string wingsName, Action action = null)
    {
        if (player.AnimationState == null)
        {
            player.Initialize(true);
        }

        // The same idle name as SetFirstAct, prefixed with "chi", wingsName and "_".
        player.AnimationState.SetAnimation(0, GetRoleAct(AnimationName.Idle, 0, role, GetActDic(RoleEnum.Null), "chi" + wingsName + "_"), true);

        if (action != null)
        {
            action.Invoke();
        }
    }

    public void SetFirstMonsterAct(SkeletonGraphic player, RoleInfo role, Action action = null)
    {
        if (player.AnimationState == null)
        {
            player.Initialize(true);
        }

        // Looping monster idle, facing taken from role.roleEnum.
        player.AnimationState.SetAnimation(0, GetMonsterAct(role.Ulx, AnimationName.Idle, role.roleEnum), true);

        if (action != null)
        {
            action.Invoke();
        }
    }

    public void ActStopOrStart(GameObject player, bool isStop)
    {
        SkeletonGraphic skeleton = player.GetComponent<SkeletonGraphic>();
        // Freezing stops the skeleton from updating; false lets it resume.
        skeleton.freeze = isStop;
    }

    /// <summary>
    /// Format: wings prefix, action name, the fixed "_1_", attType, info.AttType and the facing
    /// digit, all joined by underscores. With prefix "chi5_", action N, attType 2, AttType 1 and
    /// facing "2" the result is "chi5_N_1_2_1_2".
    /// </summary>
    public string GetRoleAct(AnimationName act, int attType, RoleInfo info, string dic, string wingsName = "")
    {
        return wingsName + GetActName.GetRoleActName(act) + "_1_" + attType.ToString() + "_" + info.AttType.ToString() + "_" + dic;
    }

    /// <summary>
    /// Down and Right give "1", Up and Left give "2", and any other value, including Null, gives
    /// "1".
    /// </summary>
    public string GetActDic(RoleEnum type)
    {
        switch (type)
        {
            case RoleEnum.Down:
            case RoleEnum.Right:
                return "1";
            case RoleEnum.Up:
            case RoleEnum.Left:
                return "2";
            default:
                return "1";
        }
    }

    /// <summary>
    /// Drops the six characters after the first one from MonEF, keeping the first character and
    /// everything from index 7. This throws if MonEF is shorter than 7 characters. Facings that map
    /// to "2" insert "b_". The action "attack" becomes "attack1". For MonEF "abcdefghij" facing
    /// Left, an attack gives "ahij_b_attack1".
    /// </summary>
    public string GetMonsterAct(int monsterId, AnimationName act, RoleEnum type)
    {
        MonsterSheet monsterSheet = MonsterSheet.Get(monsterId);
        string res = monsterSheet.MonEF;
        string res1 = res.Remove(1, 6);

        string dic = GetActDic(type);
        string rightid = string.Empty;

        if (dic == "2")
        {
            rightid = @"b_";
        }

        string act1 = GetActName.GetRoleActName(act);

        if (GetActName.GetRoleActName(act) == "attack")
        {
            act1 = "attack1";
        }

        return res1 + "_" + rightid + act1;
    }

    public string GetMonsterName(int id)
    {
        MonsterSheet monsterSheet = MonsterSheet.Get(id);
        string res = monsterSheet.MonEF;
        // Takes the single character at index 7 of MonEF, so MonEF needs at least 8 characters.
        // "abcdefghij" gives "mh".
        string res1 = res.Substring(7, 1);
        return "m" + res1;
    }

    /// <summary>
    /// Reads Aname, not MonEF. For lengths 4 and 5 it drops the first two characters: "ab12" gives
    /// "12" and "ab123" gives "123". Any other length is returned whole.
    /// </summary>
    public string GetMonsterAct(int id)
    {
        MonsterSheet monsterSheet = MonsterSheet.Get(id);
        string res = monsterSheet.Aname;

        if (res.Length == 4)
        {
            return res.Substring(2, 2);
        }
        else if (res.Length == 5)
        {
            return res.Substring(2, 3);
        }
        else
        {
            return res;
        }
    }

    /// <summary>
    /// 设置眼睛
    /// </summary>
    /// <param name="player"></param>
    public void SetMyEye(SkeletonGraphic player, int roleType)
    {
        // Role types 1 and 2 show "1body_eye". Every other type shows "1body_eye2" instead. Both
        // "2body" eye slots are hidden either way (alpha 0 hides, 1 shows).
        if (roleType == 1 || roleType == 2)
        {
            player.Skeleton.FindSlot("1body_eye").SetColor(new Color(1, 1, 1, 1));
            player.Skeleton.FindSlot("1body_eye2").SetColor(new Color(1, 1, 1, 0));
            player.Skeleton.FindSlot("2body_eye").SetColor(new Color(1, 1, 1, 0));
            player.Skeleton.FindSlot("2body_eye2").SetColor(new Color(1, 1, 1, 0));
        }
        else
        {
            player.Skeleton.FindSlot("1body_eye2").SetColor(new Color(1, 1, 1, 1));
            player.Skeleton.FindSlot("1body_eye").SetColor(new Color(1, 1, 1, 0));
            player.Skeleton.FindSlot("2body_eye").SetColor(new Color(1, 1, 1, 0));
            player.Skeleton.FindSlot("2body_eye2").SetColor(new Color(1, 1, 1, 0));
        }
    }


    /// <summary>
    /// 变更玩家装备
    /// </summary>
    /// <param name="myWeapon">装备列表</param>
    public void SetMyWeapon(List<protobuf.Item> myWeapon, SkeletonGraphic player, int roleType = 1, RoleBase role = null, bool isHead = false)
    {
        // Slot changes below edit each slot's setup attachment name, not the current attachment.
        // The first Initialize gives a Skeleton to search, and the second one rebuilds it so the
        // new setup names take effect.
        player.Initialize(true);

        // Resets the body and clears the arms and armour. Cap slots are cleared only when isHead
        // is true; otherwise they keep their earlier setup values unless a pos 5 item sets them.
        player.Skeleton.FindSlot("body").data.attachmentName = "1body_1";
        player.Skeleton.FindSlot("left_arm_1").data.attachmentName = null;
        player.Skeleton.FindSlot("right_arm_1").data.attachmentName = null;
        player.Skeleton.FindSlot("right_arm_2").data.attachmentName = null;
        player.Skeleton.FindSlot("right_arm_3").data.attachmentName = null;
        player.Skeleton.FindSlot("armour").data.attachmentName = null;

        if (isHead)
        {
            player.Skeleton.FindSlot("cap").data.attachmentName = null;
            player.Skeleton.FindSlot("cap052_1").data.attachmentName = null;
            player.Skeleton.FindSlot("cap052_2").data.attachmentName = null;
            player.Skeleton.FindSlot("cap052_3").data.attachmentName = null;
            player.Skeleton.FindSlot("cap053_1").data.attachmentName = null;
            player.Skeleton.FindSlot("cap053_2").data.attachmentName = null;
            player.Skeleton.FindSlot("cap053_3").data.attachmentName = null;
        }

        // Each item is matched by its pos. A later item with the same pos overwrites an earlier
        // one, and pos values other than 1, 2, 3 and 5 are ignored. Type "3" items in the right
        // hand use "_b" on right_arm_1 and "_b_3" on right_arm_3, and right_arm_2 stays empty.
        for (int i = 0; i < myWeapon.Count; i++)
        {
            int x = i;
            GoodsItemSheet goodsItemSheet = GoodsItemSheet.Get(myWeapon[x].gid.ToString());
            if (myWeapon[x].pos == 1)//左手
            {
                player.Skeleton.FindSlot("left_arm_1").data.attachmentName = goodsItemSheet.Image + "_1";
            }
            else if (myWeapon[x].pos == 2 && goodsItemSheet.Type != "3")//右手
            {
                player.Skeleton.FindSlot("right_arm_1").data.attachmentName = goodsItemSheet.Image + "_1";
                player.Skeleton.FindSlot("right_arm_2").data.attachmentName = goodsItemSheet.Image + "_2";
                player.Skeleton.FindSlot("right_arm_3").data.attachmentName = goodsItemSheet.Image + "_3";
            }
            else if (myWeapon[x].pos == 2 && goodsItemSheet.Type == "3")//右手弓
            {
                player.Skeleton.FindSlot("right_arm_1").data.attachmentName = goodsItemSheet.Image + "_b";
                player.Skeleton.FindSlot("right_arm_3").data.attachmentName = goodsItemSheet.Image + "_b_3";
            }
            else if (myWeapon[x].pos == 3)//衣服
            {
                player.Skeleton.FindSlot("armour").data.attachmentName = goodsItemSheet.Image;
            }
            else if (myWeapon[x].pos == 5)//帽子
            {
                // A cap with Animation 0 uses the single "cap" slot and clears the animated cap
                // slots. Any other value sets three slots named after the image itself, so those
                // slot names must exist in the skeleton or FindSlot returns null.
                if (goodsItemSheet.Animation == 0)
                {
                    player.Skeleton.FindSlot("cap").data.attachmentName = goodsItemSheet.Image;
                    player.Skeleton.FindSlot("cap052_1").data.attachmentName = null;
                    player.Skeleton.FindSlot("cap052_2").data.attachmentName = null;
                    player.Skeleton.FindSlot("cap052_3").data.attachmentName = null;
                    player.Skeleton.FindSlot("cap053_1").data.attachmentName = null;
                    player.Skeleton.FindSlot("cap053_2").data.attachmentName = null;
                    player.Skeleton.FindSlot("cap053_3").data.attachmentName = null;
                }
                else if (goodsItemSheet.Animation != 0)
                {
                    player.Skeleton.FindSlot(goodsItemSheet.Image + "_1").data.attachmentName = goodsItemSheet.Image + "_1";
                    player.Skeleton.FindSlot(goodsItemSheet.Image + "_2").data.attachmentName = goodsItemSheet.Image + "_2";
                    player.Skeleton.FindSlot(goodsItemSheet.Image + "_3").data.attachmentName = goodsItemSheet.Image + "_3";
                }
            }
        }
        // Rebuilds from the edited setup data and updates once so the new attachments are posed at
        // once. Eyes are then set, and idle plays when a role is given.
        player.Initialize(true);
        player.Update();

        SetMyEye(player, roleType);

        if (role != null)
        {
            SetFirstAct(player, role);
        }
    }

    /// <summary>
    /// Does nothing until a data asset is set. Each cap slot is null-checked, so skeletons without
    /// some of them are fine. Only setup data changes here, with no Initialize, so the caps vanish
    /// when the skeleton is next rebuilt or reset to setup.
    /// </summary>
    public void ClearHead(SkeletonGraphic player)
    {
        if (player.skeletonDataAsset != null)
        {
            if (player.Skeleton.FindSlot("cap") != null)
            {
                player.Skeleton.FindSlot("cap").data.attachmentName = null;
            }
            if (player.Skeleton.FindSlot("cap053_1") != null)
            {
                player.Skeleton.FindSlot("cap053_1").data.attachmentName = null;
            }
            if (player.Skeleton.FindSlot("cap053_2") != null)
            {
                player.Skeleton.FindSlot("cap053_2").data.attachmentName = null;
            }
            if (player.Skeleton.FindSlot("cap053_3") != null)
            {
                player.Skeleton.FindSlot("cap053_3").data.attachmentName = null;
            }
            if (player.Skeleton.FindSlot("cap052_1") != null)
            {
                player.Skeleton.FindSlot("cap052_1").data.attachmentName = null;
            }
            if (player.Skeleton.FindSlot("cap052_2") != null)
            {
                player.Skeleton.FindSlot("cap052_2").data.attachmentName = null;
            }
            if (player.Skeleton.FindSlot("cap052_3") != null)
            {
                player.Skeleton.FindSlot("cap052_3").data.attachmentName = null;
            }
        }
    }

    /// <summary>
    /// Variant of SetMyWeapon using "1body_2" and mostly "_b" names. Its rules differ: left_arm_2
    /// is used, right_arm_3 is not, and Type "3" items are handled in both hands. Cap slots are not
    /// cleared first. No eyes are set, and a given role gets the fixed loop "idle_1_0_1_2" rather
    /// than SetFirstAct.
    /// </summary>
    public void SetMyWeapon2(List<protobuf.Item> myWeapon, SkeletonGraphic player, RoleBase role = null)
    {
        player.Initialize(true);

        player.Skeleton.FindSlot("body").data.attachmentName = "1body_2";
        player.Skeleton.FindSlot("left_arm_1").data.attachmentName = null;
        player.Skeleton.FindSlot("left_arm_2").data.attachmentName = null;
        player.Skeleton.FindSlot("right_arm_1").data.attachmentName = null;
        player.Skeleton.FindSlot("right_arm_2").data.attachmentName = null;
        player.Skeleton.FindSlot("armour").data.attachmentName = null;

        for (int i = 0; i < myWeapon.Count; i++)
        {
            int x = i;
            GoodsItemSheet goodsItemSheet = GoodsItemSheet.Get(myWeapon[x].gid.ToString());
            if (myWeapon[x].pos == 1 && goodsItemSheet.Type != "3")//左手
            {
                player.Skeleton.FindSlot("left_arm_1").data.attachmentName = goodsItemSheet.Image + "_1";
                player.Skeleton.FindSlot("left_arm_2").data.attachmentName = goodsItemSheet.Image + "_2";
            }
            else if (myWeapon[x].pos == 1 && goodsItemSheet.Type == "3")//左手弓
            {
                player.Skeleton.FindSlot("left_arm_1").data.attachmentName = goodsItemSheet.Image + "_b";
            }
            else if (myWeapon[x].pos == 2 && goodsItemSheet.Type != "3")//右手
            {
                player.Skeleton.FindSlot("right_arm_1").data.attachmentName = goodsItemSheet.Image + "_1";
                player.Skeleton.FindSlot("right_arm_2").data.attachmentName = goodsItemSheet.Image + "_2";
            }
            else if (myWeapon[x].pos == 2 && goodsItemSheet.Type == "3")//右手弓
            {
                player.Skeleton.FindSlot("right_arm_1").data.attachmentName = goodsItemSheet.Image + "_1";
            }
            else if (myWeapon[x].pos == 3)//衣服
            {
                player.Skeleton.FindSlot("armour").data.attachmentName = goodsItemSheet.Image + "_b";
            }
            else if (myWeapon[x].pos == 5)//帽子
            {
                // Same cap rule as SetMyWeapon, but on the "_b" slot set.
                if (goodsItemSheet.Animation == 0)
                {
                    player.Skeleton.FindSlot("cap").data.attachmentName = goodsItemSheet.Image + "_b";
                    player.Skeleton.FindSlot("cap052_1_b").data.attachmentName = null;
                    player.Skeleton.FindSlot("cap052_2_b").data.attachmentName = null;
                    player.Skeleton.FindSlot("cap052_3_b").data.attachmentName = null;
                    player.Skeleton.FindSlot("cap053_1_b").data.attachmentName = null;
                    player.Skeleton.FindSlot("cap053_2_b").data.attachmentName = null;
                    player.Skeleton.FindSlot("cap053_3_b").data.attachmentName = null;
                }
                else if (goodsItemSheet.Animation != 0)
                {
                    player.Skeleton.FindSlot(goodsItemSheet.Image + "_1_b").data.attachmentName = goodsItemSheet.Image + "_1_b";
                    player.Skeleton.FindSlot(goodsItemSheet.Image + "_2_b").data.attachmentName = goodsItemSheet.Image + "_2_b";
                    player.Skeleton.FindSlot(goodsItemSheet.Image + "_3_b").data.attachmentName = goodsItemSheet.Image + "_3_b";
                }
            }
        }
        player.Initialize(true);
        player.Update();
        if (role != null)
        {
            player.AnimationState.SetAnimation(0, "idle_1_0_1_2", true);
        }
    }

    /// <summary>
    /// Reads the Type of the last item found in each hand, via int.Parse, which throws on a
    /// non-numeric Type. Both hands 1 gives 2. Otherwise either hand 2 gives 3, and everything else
    /// gives 1. Left 1 with right 0 gives 1, left 1 with right 2 gives 3, and an empty list gives
    /// 1.
    /// </summary>
    public int GetActType(List<protobuf.Item> items)
    {
        int left = 0;
        int right = 0;

        for (int i = 0; i < items.Count; i++)
        {
            int x = i;
            GoodsItemSheet goodsItemSheet = GoodsItemSheet.Get(items[x].gid.ToString());
            if (items[x].pos == 1)//左手
            {
                left = int.Parse(goodsItemSheet.Type);
            }
            if (items[x].pos == 2)//右手
            {
                right = int.Parse(goodsItemSheet.Type);
            }
        }

        if (left == 1 && right == 1)
        {
            return 2;
        }
        if (left == 2 || right == 2)
        {
            return 3;
        }
        return 1;
    }

    public void SetBiaoQing(SkeletonGraphic player, int id)
    {
        // Plays the animation named by the number itself, so 12 plays "12", looping on track 0.
        // Unlike the other setters there is no initialization check, so AnimationState must
        // already exist.
        player.AnimationState.SetAnimation(0, id.ToString(), true);
    }

    private void OnDestroy()
    {
        // Unloads all cached bundles along with their loaded assets when this manager is
        // destroyed.
        ClearAll();
    }
}
