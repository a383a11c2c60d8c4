/*
 * Moves three player objects between slots with arcing hops. Start records each player's world
 * position as pos1, pos2 and pos3 and wires the button to a single hop of player1. A, S or D calls
 * ShowRotate for player 1, 2 or 3, which reads that player's local x to decide which slot it is in
 * and then starts three simultaneous SetSlerp hops. Each SetSlerp attaches a new SetInterval
 * component that steps the motion and snaps the object to its target when done.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleActTest : MonoBehaviour
{
    public GameObject player1;
    public GameObject player2;
    public GameObject player3;
    public Button btn;

    /// <summary>
    /// Filled once in Start, so slot targets stay fixed while the players move.
    /// </summary>
    Vector3 pos1;
    Vector3 pos2;
    Vector3 pos3;

    public int body;
    private void Start()
    {
        pos1 = new Vector3(player1.transform.position.x, player1.transform.position.y, player1.transform.position.z);
        pos2 = new Vector3(player2.transform.position.x, player2.transform.position.y, player2.transform.position.z);
        pos3 = new Vector3(player3.transform.position.x, player3.transform.position.y, player3.transform.position.z);
        btn.onClick.AddListener(ActStart);
    }

    /// <summary>
    /// Moves player1 by the offset from pos1 to pos2, dipping by about 20 units.
    /// </summary>
    void ActStart()
    {
        SetSlerp(player1, pos1, pos2, -20f, .5f,true);
    }
    void ShowRotate(int body)
    {
        // The band around local x 0 means no move. The band (-134,-114) is treated as pos2 and
        // (114,134) as pos3. Each branch moves the chosen player to pos1 and shifts the other two
        // one slot. A local x outside all three bands does nothing.
        if (body == 1)
        {
            if (player1.transform.localPosition.x < 10 && player1.transform.localPosition.x > -10)
                return;
            else if (player1.transform.localPosition.x < -114 && player1.transform.localPosition.x > -134)
            {
                SetSlerp(player1, pos2, pos1, -20f, .5f, true);
                SetSlerp(player2, pos3, pos2, 30f, .5f, true);
                SetSlerp(player3, pos1, pos3, -20f, .5f, true);
            }
            else if (player1.transform.localPosition.x < 134 && player1.transform.localPosition.x > 114)
            {
                SetSlerp(player1, pos3, pos1, -20f, .5f, true);
                SetSlerp(player2, pos1, pos2, -20f, .5f, true);
                SetSlerp(player3, pos2, pos3, 30f, .5f, true);
            }
        }
        else if(body == 2)
        {
            if (player2.transform.localPosition.x < 10 && player2.transform.localPosition.x > -10)
                return;
            else if (player2.transform.localPosition.x < -114 && player2.transform.localPosition.x > -134)
            {
                SetSlerp(player2, pos2, pos1, -20f, .5f, true);
                SetSlerp(player3, pos3, pos2, 30f, .5f, true);
                SetSlerp(player1, pos1, pos3, -20f, .5f, true);
            }
            else if (player2.transform.localPosition.x < 134 && player2.transform.localPosition.x > 114)
            {
                SetSlerp(player2, pos3, pos1, -20f, .5f, true);
                SetSlerp(player3, pos1, pos2, -20f, .5f, true);
                SetSlerp(player1, pos2, pos3, 30f, .5f, true);
            }
        }
        else if(body == 3)
        {
            if (player3.transform.localPosition.x < 10 && player3.transform.localPosition.x > -10f)
                return;
            else if (player3.transform.localPosition.x < -114 && player3.transform.localPosition.x > -134)
            {
                SetSlerp(player3, pos2, pos1, -20f, .5f, true);
                SetSlerp(player1, pos3, pos2, 30f, .5f, true);
                SetSlerp(player2, pos1, pos3, -20f, .5f, true);
            }
            else if (player3.transform.localPosition.x < 134 && player3.transform.localPosition.x > 114)
            {
                SetSlerp(player3, pos3, pos1, -20f, .5f, true);
                SetSlerp(player1, pos1, pos2, -20f, .5f, true);
                SetSlerp(player2, pos2, pos3, 30f, .5f, true);
            }
        }
    }

    /// <summary>
    /// Hops obj by the offset targetPoint minus currentPoint, starting from obj's current position
    /// rather than from currentPoint, over 100 steps taking about time seconds in all.
    /// </summary>
    public void SetSlerp(GameObject obj, Vector3 currentPoint, Vector3 targetPoint, float height, float time,bool is3D, System.Action action = null)
    {
        int fun_count = 100;
        int count = 0;
        // With height 30, speed is 30/1275, about 0.0235. The rise adds 49,48..0 times speed over
        // 50 steps, 1225 times speed, about 28.8 units. The fall removes the same amount, so y
        // returns to its start.
        float speed = 1 * height / 1275;
        // One hundredth of the x and y distance per step, so 100 steps cover the whole offset.
        float add_x = (targetPoint.x - currentPoint.x) * .01f;
        float add_y = (targetPoint.y - currentPoint.y) * .01f;
        float add_up = 1 * 49 * speed;
        float add_dwon = 0;
        float add_z = 0;
        Debug.Log("两点距离 = "+ Vector3.Distance(currentPoint, targetPoint));
        float fun_time = 0;
        // A time of zero or below still gets a 0.01 interval per step.
        if (time * .01f <= 1e-05f)
        {
            Debug.Log("时间time：" + time);
            fun_time = .01f;
        }
        else
        {
            fun_time = time * .01f;
        }
        // Each call adds its own SetInterval to obj, so calls made together run side by side.
        SetInterval setInterval = obj.AddComponent<SetInterval>();
        setInterval.StartFunCount(0, fun_count, fun_time, delegate ()
        {
            //位置信
            if (count < fun_count * .5f)
            {
                obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y + add_up, obj.transform.localPosition.z - add_z);
                add_up = add_up - speed;
            }
            else
            {
                obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y + add_dwon, obj.transform.localPosition.z - add_z);
                add_dwon = add_dwon - speed;
            }
            // The arc changes localPosition while the x and y travel changes world position. Both
            // apply each step.
            obj.transform.position = new Vector3(obj.transform.position.x + add_x, obj.transform.position.y + add_y, obj.transform.position.z);
            count++;
        }, delegate ()
        {
            // The finish snaps exactly onto targetPoint's x and y, with z set to 0.
            obj.transform.position = new Vector3(targetPoint.x, targetPoint.y,0);
            if (action != null)
                action();
        });
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            ShowRotate(1);
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            ShowRotate(2);
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            ShowRotate(3);
        }
    }
}
