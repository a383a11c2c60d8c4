/*
 * Registers its game object with UIManager by name on Awake and unregisters it on destroy; a
 * Button interactable at Awake also sends message 30002 on pointer enter and a Bright shader
 * message on exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRegister : MonoBehaviour
{
		void Awake ()
		{
				UIManager.Instance.RegistGameObject (name, gameObject);
				if (GetComponent<Button> ()){
						if(GetComponent<Button> ().interactable){
						UIBehaviour.Get (gameObject).onEnter = delegate(GameObject go){
								MsgCenter.Instance.SendToMsg (new MsgBaseObject (30002, gameObject));
						};
						UIBehaviour.Get (gameObject).onExit = delegate(GameObject go){
								MsgCenter.Instance.SendToMsg (new MsgBaseObject (MsgInGame.OnButtonShader, gameObject, ShaderMsg.Bright));
						};
						}
				}
						
		}
		void OnDestroy ()
		{
				UIManager.Instance.UnRegistGameObject (name);
		}
}
