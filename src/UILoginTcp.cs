/*
 * Runs the login screen. On awake it wires the login, register and panel-switch buttons, prefills
 * saved credentials from Login.txt and chooses which panel to show. After local checks, login
 * sends VerifyAccountLogin and register sends RegisterAccount through MsgCenter; both save the id
 * and password as one comma-separated line. When a LoginSuccess message arrives, the doors slide
 * open and the login music bundle loads. Only then does the music start, the three roles begin
 * walking, and the logo fades.
 */
using System;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class UILoginTcp : UIBase
{
    Button login;
    Button register;
    InputField inputId_Login;
    InputField inputPassword_Login;
    InputField inputId_Register;
    InputField inputPassword_Register;
    InputField inputPasswordAgain_Register;
    Button gotoRegister;
    Button gotoLogin;
    Button changeAccount;
    Transform loginBg;
    Transform registerBg;
    Transform leftDoor;
    Transform rightDoor;
    Toggle tog;
    Transform roleGrid;
    SkeletonGraphic role1;
    SkeletonGraphic role2;
    SkeletonGraphic role3;
    Image logoImage;
    Transform logoEffect;
    public UILoginTcp()
    {

    }
    public override void ProcessEvent(MsgBase msg)

    {
        switch (msg.msgId)
        {
            case (ushort)UserType.LoginSuccess:
                {
                    // The steps run in order: music, roles and logo start only after the doors
                    // finish opening and the audio bundle coroutine calls back.
                    DoorMove(() =>
                    {
                        string[] str = new string[] { "login" };
                        StartCoroutine(MusicManager.Instance.LoadAudioBGAssetBundle(str, ()=> {
                            SendMsg(new MsgBaseObject((ushort)MsgQueueId.PLAYSINGLEMUSIC, "login"));
                            InitRole();
                            ShowLogoEffect();
                        }));
                     
                    });
                }
                break;

            default:
                break;
        }
    }
    public override void OnAwake()
    {
        login = transform.Find("Buttons/LoginBg/login").GetComponent<Button>();
        register = transform.Find("Buttons/RegisterBg/sure").GetComponent<Button>();
        inputId_Login = transform.Find("Buttons/LoginBg/InputNumber").GetComponent<InputField>();
        inputPassword_Login = transform.Find("Buttons/LoginBg/InputPassWord").GetComponent<InputField>();
        inputId_Register = transform.Find("Buttons/RegisterBg/InputNumber").GetComponent<InputField>();
        inputPassword_Register = transform.Find("Buttons/RegisterBg/InputPassWord").GetComponent<InputField>();
        inputPasswordAgain_Register = transform.Find("Buttons/RegisterBg/InputPasswordAgain").GetComponent<InputField>();
        leftDoor = transform.Find("DoorLeft");
        rightDoor = transform.Find("DoorRight");
        gotoRegister = transform.Find("Buttons/GotoRegister").GetComponent<Button>();
        gotoLogin = transform.Find("Buttons/GotoLogin").GetComponent<Button>();
        changeAccount = transform.Find("Buttons/ChangeLogin").GetComponent<Button>();
        loginBg = transform.Find("Buttons/LoginBg");
        registerBg = transform.Find("Buttons/RegisterBg");
        tog = transform.Find("Buttons/LoginBg/Remeber").GetComponent<Toggle>();
        logoImage = transform.Find("logo").GetComponent<Image>();
        logoEffect = transform.Find("logo/LogoEffect");
        gotoLogin.onClick.AddListener(Showlogin);
        gotoRegister.onClick.AddListener(ShowRegister);
        changeAccount.onClick.AddListener(ChangeAccount);
        registerBg.gameObject.SetActive(false);
        // Both fields must be non-empty. On success the request is sent and the 'id,password' line
        // is saved, and the button sound plays even when the check fails.
        login.onClick.AddListener(() =>
        {
            if (GetID_Login() != string.Empty && GetPassword_Login() != string.Empty)
            {
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgQueueId.VerifyAccountLogin, GetID_Login(), GetPassword_Login()));
                FileReadWrite.WriteFile(GetID_Login() + "," + GetPassword_Login(), "Login", GameManager.Instance.ResourceFolder);
            }
            else
            {
                UIManager.Instance.ShowText(UIWidth.ShowText, null, "账号和密码不能为空,账号密码不能使用中文");
            }
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)UserType.FirstPlayerPlayaudio, "button", 1.5f));
        });
        register.onClick.AddListener(() =>
        {
            // The checks stop at the first failure: id length, then password length, then whether
            // the two passwords match. Because the length checks come first and return early, an
            // empty id already fails here.
            if (GetID_Register().Length < 8)
            {
                UIManager.Instance.ShowText(UIWidth.ShowText, null, "账号至少8位");
                return;
            }
            if (GetPassword_Register().Length < 8)
            {
                UIManager.Instance.ShowText(UIWidth.ShowText, null, "密码不能少于8位");
                return;
            }
            if (GetID_Register() != string.Empty && GetPassword_Register() != string.Empty)
            {
                // A mismatch shows a message but still reaches the button sound below.
                if (GetPassword_Register() != GetPasswordAgain_Register())
                {
                    UIManager.Instance.ShowText(UIWidth.ShowText, null, "两次密码输入不一致");
                }
                else
                {
                    // The credentials are saved locally before the register request is sent.
                    FileReadWrite.WriteFile(GetID_Register() + "," + GetPassword_Register(), "Login", GameManager.Instance.ResourceFolder);
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgQueueId.RegisterAccount, GetID_Register(), GetPassword_Register()));
                }
            }
            else
            {
                UIManager.Instance.ShowText(UIWidth.ShowText, null, "账号和密码不能为空,账号密码不能使用中文");
            }
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)UserType.FirstPlayerPlayaudio, "button", 1.5f));
        });

        // An empty string from ReadFile leaves the toggle off; any other text prefills the login
        // id and password.
        string str = FileReadWrite.ReadFile("Login.txt", GameManager.Instance.ResourceFolder);
        SetTogUser(str);
        ShowLoginImg();
        msgIds = new ushort[] { (ushort)UserType.LoginSuccess };
        RegistSelf(this, msgIds);
    }
    void ShowLogoEffect()
    {
        // Fades the logo to half alpha over 2 s and back to full over 1 s, and only then turns on
        // the logo effect; it runs once per call.
        logoImage.DOColor(new Color(1f, 1f, 1f, 0.5f), 2f).SetEase(Ease.Linear).OnComplete(() =>
        {
            logoImage.DOColor(new Color(1f, 1f, 1f, 1), 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
                logoEffect.gameObject.SetActive(true);
            });
        });

    }
    void InitRole()
    {
        // The roles are looked up here rather than in OnAwake, so they are first touched when
        // login succeeds.
        role1 = transform.Find("Role/role1").GetComponent<SkeletonGraphic>();
        role2 = transform.Find("Role/role2").GetComponent<SkeletonGraphic>();
        role3 = transform.Find("Role/role3").GetComponent<SkeletonGraphic>();
        roleGrid = transform.Find("Role");
        // role2 and role3 get their own copies of role1's skeleton data. Initialize(true) then
        // rebuilds each one so it can run its own animation.
        SkeletonDataAsset r2 = Instantiate(role1.skeletonDataAsset);
        SkeletonDataAsset r3 = Instantiate(role1.skeletonDataAsset);
        role2.skeletonDataAsset = r2;
        role3.skeletonDataAsset = r3;
        role2.Initialize(true);
        role3.Initialize(true);
        role1.AnimationState.SetAnimation(0, "animation1", true);
        // The starts are staggered: role1 at once, role2 after 0.2 s and role3 after 0.4 s, each
        // animation looping.
        role2.gameObject.AddComponent<SetInterval>().StartFun(0.2f, () =>
        {
            role2.AnimationState.SetAnimation(0, "animation2", true);

        });
        role3.gameObject.AddComponent<SetInterval>().StartFun(0.4f, () =>
        {
            role3.AnimationState.SetAnimation(0, "animation3", true);
        });
        // The group walks to x -1218 in 5 s, turns 180° about Y, walks back to x 1206 in 5 s and
        // turns back. SetLoops(-1) repeats this forever.
        var sequence = DOTween.Sequence();
        sequence.Append(roleGrid.DOLocalMoveX(-1218, 5).OnComplete(() =>
       {
           roleGrid.localEulerAngles = new Vector3(0f, 180F, 0f);
       }).SetEase(Ease.Linear));
        sequence.Append(roleGrid.DOLocalMoveX(1206, 5).OnComplete(() =>
        {
            roleGrid.localEulerAngles = new Vector3(0, 0, 0);
        }).SetEase(Ease.Linear));
        sequence.SetLoops(-1);

    }
    void Showlogin()
    {
        // If the saved file exists, the goto-login button logs in at once with the stored
        // credentials, split at the comma. Without the file it does nothing.
        if (CanQuickLogin())
        {
            string[] str = FileReadWrite.ReadFile("Login.txt", GameManager.Instance.ResourceFolder).Split(',');
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgQueueId.VerifyAccountLogin, str[0], str[1]));
        }
    }
    bool CanQuickLogin()
    {
        // The path is ResourceFolder followed directly by Login.txt, with no separator added.
        return FileReadWrite.IsFileIn(GameManager.Instance.ResourceFolder + "Login.txt");
    }
    void ShowLoginImg()
    {
        // With no saved file only the register panel shows. With one, both panels stay hidden and
        // the goto-login button appears for quick login.
        if (!CanQuickLogin())
        {
            loginBg.gameObject.SetActive(false);
            registerBg.gameObject.SetActive(true);
            gotoLogin.gameObject.SetActive(false);
        }
        else
        {
            loginBg.gameObject.SetActive(false);
            registerBg.gameObject.SetActive(false);
            gotoLogin.gameObject.SetActive(true);
        }
    }
    string GetID_Login()
    {
        return inputId_Login.text;
    }
    string GetPassword_Login()
    {
        return inputPassword_Login.text;
    }
    string GetID_Register()
    {
        return inputId_Register.text;
    }
    string GetPassword_Register()
    {
        return inputPassword_Register.text;
    }
    string GetPasswordAgain_Register()
    {
        return inputPasswordAgain_Register.text;
    }
    string GetNickname()
    {
        return inputPasswordAgain_Register.text;
    }
    private static byte[] strToToHexByte(string hexString)
    {
        hexString = hexString.Replace(" ", "");
        if ((hexString.Length % 2) != 0)
            hexString += " ";
        byte[] returnBytes = new byte[hexString.Length / 2];
        for (int i = 0; i < returnBytes.Length; i++)
            returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
        return returnBytes;
    }
    void DoorMove(Action action = null)
    {
        // Both doors move 996 units outward in 0.7 s. The callback is attached to the left door
        // only, and both tweens share the same duration and ease.
        leftDoor.DOLocalMoveX(-996, 0.7f).SetEase(Ease.Linear).OnComplete(() =>
          {
              if (action != null)
                  action();
          });
        rightDoor.DOLocalMoveX(996, 0.7f).SetEase(Ease.Linear);
    }
    void ChangeAccount()
    {
        // The panel starts 650 units above its rest position and slides down to y 0 over 1 s.
        loginBg.localPosition = new Vector3(0, 650, 0);
        loginBg.gameObject.SetActive(true);
        registerBg.gameObject.SetActive(false);
        gotoRegister.gameObject.SetActive(true);
        loginBg.transform.DOLocalMoveY(0, 1);
    }
    void ShowRegister()
    {
        // Uses the same slide-in as ChangeAccount, for the register panel.
        registerBg.localPosition = new Vector3(0, 650, 0);
        loginBg.gameObject.SetActive(false);
        registerBg.gameObject.SetActive(true);
        registerBg.transform.DOLocalMoveY(0, 1);
    }
    void SetTogUser(string str)
    {
        // The saved text is expected in the 'id,password' form written by the login and register
        // handlers. The toggle reflects whether anything was saved.
        if (str != string.Empty)
        {
            tog.isOn = true;
            string[] str1 = str.Split(',');
            inputId_Login.text = str1[0];
            inputPassword_Login.text = str1[1];
        }
        else
        {
            tog.isOn = false;
        }
    }
}
