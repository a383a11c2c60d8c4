/*
 * Schedules a callback through Unity's Invoke and InvokeRepeating by method name, in one of three
 * modes: once after a delay, repeatedly until a time span runs out, or repeatedly a set number of
 * times. Each StartFun variant stores the callbacks and schedules Execute, Execute1 or Execute2.
 * When a repeating run finishes, the end callback, if given, runs once, the repeat is cancelled
 * and the component destroys itself. All three modes share the fun, end and count fields, so two
 * runs started on one component overwrite each other's state.
 */
using UnityEngine;
using System;

public class SetInterval : MonoBehaviour
{
    private Action fun;
    private Action end;
    float endTime = 0;
    float repeatTime = 0;
    int count = 0;
    int text = 0;
    /// <summary>
    /// 延迟时间和结束时间设置
    /// </summary>
    /// <param name="delayTime"></param>
    /// <param name="endTime"></param>
    /// <param name="repeatTime"></param>
    /// <param name="function"></param>
    /// <param name="end"></param>
    /// <returns></returns>
    public SetInterval StartFun(float delayTime, float endTime, float repeatTime, Action function, Action t_end = null)
    {
        // end is assigned here because the five-argument Add overload never assigns its own end
        // parameter to the field.
        end = t_end;
        Add(delayTime, endTime, repeatTime, function);
        return this;
    }
    /// <summary>
    /// 固定时间
    /// </summary>
    /// <param name="delayTime"></param>
    /// <param name="function"></param>
    /// <returns></returns>
    public SetInterval StartFun(float delayTime, Action function)
    {
        Add(function, delayTime);
        return this;
    }
    /// <summary>
    /// 数量，和时间
    /// </summary>
    /// <param name="delayTime"></param>
    /// <param name="t_count"></param>
    /// <param name="repeatTime"></param>
    /// <param name="function"></param>
    /// <param name="t_end"></param>
    /// <returns></returns>
    public SetInterval StartFunCount(float delayTime, int t_count, float repeatTime, Action function, Action t_end = null)
    {
        end = t_end;
        Add(delayTime, t_count, repeatTime, function);
        return this;
    }
    /// <summary>
    /// 停止方法。
    /// </summary>
    public void Clear()
    {
        // With fun cleared, the next repeating tick takes the finishing branch and calls end; in
        // the one-shot mode, Execute then does nothing.
        fun = null;
    }
    /// <summary>
    /// 固定时间间隔
    /// </summary>
    /// <param name="function"></param>
    /// <param name="delay"></param>
    public void Add(Action function, float delay)
    {
        fun = function;
        Invoke("Execute", delay);
    }
    /// <summary>
    /// 设置结束时间
    /// </summary>
    /// <param name="function"></param>
    /// <param name="functionEnd"></param>
    /// <param name="delayTime"></param>
    /// <param name="endTime"></param>
    /// <param name="repeatTime"></param>
    public void Add(float delayTime, float endTime1, float repeatTime1, Action function, Action end = null)
    {
        // endTime becomes the time left after the first call. With delay 1, end 5 and repeat 1,
        // endTime starts at 4, the callback runs at 1, 2, 3, 4 and 5 seconds, and end runs at 6.
        endTime = endTime1 - delayTime;
        repeatTime = repeatTime1;
        fun = function;
        this.InvokeRepeating("Execute1", delayTime, repeatTime1);
    }

    public void Add(float delayTime1, int t_count, float repeatTime1, Action function)
    {
        count = t_count;
        fun = function;
        this.InvokeRepeating("Execute2", delayTime1, repeatTime1);
    }

    private void Execute()
    {
        if (fun != null)
        {
            fun();
            fun = null;
            // Destroy removes only this component; its GameObject stays.
            Destroy(this);
        }

    }

    private void Execute1()
    {
        count++;
        if (fun != null)
        {
            // The >= 0 test allows one last call when endTime reaches exactly 0.
            if (endTime >= 0)
            {
                fun();
                endTime -= repeatTime;
            }
            else
            {
                if (end != null)
                {
                    end();
                    end = null;
                }
                CancelInvoke("Execute1");
                Clear();
                Destroy(this);
            }



        }
        else
        {
            if (end != null)
            {
                end();
                end = null;
            }
            CancelInvoke("Execute1");
            Clear();
            Destroy(this);
        }
    }
    private void Execute2()
    {
        
        text++;
        // count is lowered after each tick. With t_count 3, the callback runs on the first three
        // ticks, and the fourth tick sees 0 and calls end, one interval after the last call.
        if (count>0 && fun != null)
        {
            fun();
        }
        else
        {
            if (end != null)
            {
                end();
                end = null;
            }
            CancelInvoke("Execute2");
            Clear();
            Destroy(this);
        }
        count--;

    }
}
