/*
 * Drives two battle action buttons. Each one refuses with an on-screen message while the local
 * role is busy; otherwise it sends a logic step on the MapNewPlayer map or a RuleAutoMove request
 * with a mode number elsewhere. OnAwake finds the buttons, wires their handlers and registers for
 * three message ids. ProcessEvent can click the buttons remotely or play a scale pulse on both,
 * and OnDestroy unregisters.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using protobuf;
public  class RoleMoveRuleView: UIBase
{
    private Button b_Rest;
    /// <summary>
    /// playTime is the peak scale of the pulse, not a time; deplay is the length in seconds of each
    /// half of it.
    /// </summary>
    public float playTime = 1.2f;
    public float deplay=0.1f;
    private Button b_Defense;

    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId)
        {
            // Remote triggers go through onClick.Invoke, so they pass the same busy checks as a
            // real click.
            case MsgIdConst.warUseSkill:
                b_Defense.onClick.Invoke();
            break;
            case MsgIdConst.resetWar:
                b_Rest.onClick.Invoke();
                break;
            case MsgIdConst.playSkillAnimatio:
                PlaySkillAnimation(b_Rest);
                PlaySkillAnimation(b_Defense);
            break;
		 }
    }
    public override void OnAwake()
    {
        b_Rest = transform.Find("XiuXi_S").GetComponent<Button>();
        b_Defense = transform.Find("FangYu_D").GetComponent<Button>();
        
        // Checks run in order: skill animation, then moving, then IsTheArtlice. The first that
        // holds shows its message at the button, and nothing is sent.
        b_Rest.onClick.AddListener(() =>
        {
            if (BattleManager.Instance.roleBase.IsPlaySkillAnimator())
            {
                UIManager.Instance.ShowText(UIWidth.ShowText, null, "正在播放技能中不可操作"+BattleManager.Instance.roleBase.currentBattleState, b_Rest.transform);
            }
            else if (BattleManager.Instance.roleBase.IsMoveing())
            {
                UIManager.Instance.ShowText(UIWidth.ShowText, null, "正在移动中不可操作", b_Rest.transform);
            }
			else if(BattleManager.Instance.roleBase.IsTheArtlice())//读条中
            {
                UIManager.Instance.ShowText(UIWidth.ShowText, null, "正在读条中不可操作", b_Rest.transform);
			}
            else
            {
                if (BattleManager.mapType==MapType.MapNewPlayer)
                {
                    Battle_NewPlayerLogic.SendNewPlayerLogic(BattleLogicType.Reset, null);
                    return;
                }
                else
                {
					
                    // Sends the current room id with mode 1; the defense handler sends mode 2
                    // under the same id.
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgIdConst.RuleAutoMove, (int)PlayerManager.Instance.currentRoomId, (int)1));
                         
                }
            }
            
        });//重置
        b_Defense.onClick.AddListener(() =>
        {
            if (BattleManager.Instance.roleBase.IsPlaySkillAnimator())
            {
                UIManager.Instance.ShowText(UIWidth.ShowText, null, "正在播放技能中不可操作"+BattleManager.Instance.roleBase.currentBattleState, b_Defense.transform);
            }
            else if (BattleManager.Instance.roleBase.IsMoveing())
            {
                UIManager.Instance.ShowText(UIWidth.ShowText, null, "正在移动中不可操作", b_Defense.transform);
            }
            else if (BattleManager.Instance.roleBase.IsTheArtlice())
            {
                UIManager.Instance.ShowText(UIWidth.ShowText, null, "正在读条中不可操作", b_Defense.transform);
            }
            else
            {
                if (BattleManager.mapType == MapType.MapNewPlayer)
                {
                    
                    Battle_NewPlayerLogic.SendNewPlayerLogic(BattleLogicType.Defence,null);
                    return;
                }
                else
                {
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgIdConst.RuleAutoMove, (int)PlayerManager.Instance.currentRoomId, (int)2));
                }
                
            }
        });
        msgIds = new ushort[] {MsgIdConst.warUseSkill,MsgIdConst.resetWar,MsgIdConst.playSkillAnimatio };
        RegistSelf(this, msgIds);
     
    }
    private void PlaySkillAnimation(Button btn)
    {
        // Scales to playTime over deplay seconds, then back to 1 over deplay again. With the
        // defaults 1.2 and 0.1, the pulse peaks at 1.2 and lasts 0.2 seconds.
        btn.transform.DOScale(playTime, deplay).OnComplete(()=> { btn.transform.DOScale(1, deplay);});
    }

    void OnDestroy()
    {
        // Unregisters only when OnAwake has set msgIds and registered.
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
        }
    }
}
