/*
 * Small battle-view helpers. WarFagRange pairs a string key with an integer range. SkillMoveRange
 * holds the move button, skill panel and two indicator images, and switches between move and skill
 * display once Init has supplied them.
 */
using cn.sharesdk.unity3d;
using DG.Tweening;
using Spine.Unity;
using Spine.Unity.MeshGeneration;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using protobuf;
public class WarFagRange
{
    public string key;
    public int range;
    public WarFagRange(string _key,int _range) {
        key = _key;
        range = _range;
    }
}
public class SkillMoveRange
{
    public Button btn_Move;
    public Button btn_Skill;
    GameObject skill ;
    public Image image_Move;
    public Image image_Skill;
    public void Init(Button _btn , Button _btn_Skill,GameObject _skill,Image _image_Move , Image _image_Skill) {
        btn_Move = _btn;
        skill = _skill;
        btn_Skill = _btn_Skill;
        image_Move = _image_Move;
        image_Skill = _image_Skill;
    }
    /// <summary>
    /// Both modes keep the move button visible; they differ only in the skill panel's visibility
    /// and which image is enabled.
    /// </summary>
    public void ShowSkill()
    {
        btn_Move.gameObject.SetActive(true);
        skill.SetActive(true);
        image_Move.enabled = false;
        image_Skill.enabled = true;
    }
    public void ShowMove()
    {
        btn_Move.gameObject.SetActive(true);
        skill.SetActive(false);
        image_Move.enabled = true;
        image_Skill.enabled = false;
    }
}
