/*
 * Places a chain of Quan transforms in segments. Each segment puts the target
 * PlayerInfo.Quan_Distance from the previous one, along its LastRotation, and turns it to face
 * back. QuanSeq.current holds the active segment. When a segment ends it calls QuanSqeManager.Get,
 * which swaps in a random new segment that carries over LastRotation and level.
 */
using UnityEngine;
using System;
public class QuanSeq
{
    /// <summary>
    /// Counts the targets this segment has placed; subclasses end the segment when it reaches their
    /// own count.
    /// </summary>
    public int current_index = 0;
    public enum Height_Level
    {
        High = 0, Low
    }
    public Height_Level level = Height_Level.Low;
    public Height_Level want_to = Height_Level.Low;
    public int count = 1;
    /// <summary>
    /// Null until the first Get; Get then starts from zero rotation and the Low level.
    /// </summary>
    public static QuanSeq current = null;

    public Vector3 LastRotation = Vector3.zero;

    /// <summary>
    /// The base segment is one straight step: it places a target and hands over at once.
    /// </summary>
    public virtual void PlaceQuan(Transform last, Transform target)
    {
        Quaternion q = Quaternion.Euler(LastRotation);
        // Example: with zero rotation the target sits Quan_Distance along +Z from last.
        target.position = q * Vector3.forward * PlayerInfo.Quan_Distance + last.position;
        target.LookAt(last);
        QuanSqeManager.Instance().Get();
    }
}


public class LineQuanSqe : QuanSeq
{
    /// <summary>
    /// Hides the base count; PlaceQuan reads 2 here, so two straight steps come before Get.
    /// </summary>
    public new int count = 2;
    public override void PlaceQuan(Transform last, Transform target)
    {
        Quaternion q = Quaternion.Euler(LastRotation);
        target.position = q * Vector3.forward * PlayerInfo.Quan_Distance + last.position;
        target.LookAt(last);

        current_index++;
        if (current_index >= count)
        {
            QuanSqeManager.Instance().Get();
        }
    }
}

public class SinLeftQuanSqe : QuanSeq
{
    public new int count = 6;
    public override void PlaceQuan(Transform last, Transform target)
    {
        Quaternion q = Quaternion.Euler(LastRotation);

        float OffsetX = 0;
        // The pitch offset applies only while the wanted level differs from the current one: -10
        // degrees toward High and +10 toward Low. It is not added to LastRotation, so it tilts
        // each step without carrying over.
        if (level != want_to)
        {
            if (want_to == Height_Level.High)
            {
                OffsetX = -10;
            }
            else
            {
                OffsetX = 10;
            }

        }
        q = Quaternion.Euler(q.eulerAngles + new Vector3(OffsetX, 20, 0));

        target.position = q * Vector3.forward * PlayerInfo.Quan_Distance + last.position;
        target.LookAt(last);

        // Yaw grows by 20 degrees per step, so six steps turn the heading by 120 degrees.
        LastRotation = LastRotation + new Vector3(0, 20, 0);

        current_index++;
        if (current_index >= count)
        {
            // Recording the reached level before Get lets the next segment inherit it.
            level = want_to;
            QuanSqeManager.Instance().Get();
        }
    }
}
/// <summary>
/// Mirror of SinLeftQuanSqe, turning -20 degrees of yaw per step.
/// </summary>
public class SinRightQuanSqe : QuanSeq
{
    public new int count = 6;
    public override void PlaceQuan(Transform last, Transform target)
    {
        Quaternion q = Quaternion.Euler(LastRotation);
        float OffsetX = 0;
        if (level != want_to)
        {
            if (want_to == Height_Level.High)
            {
                OffsetX = -10;
            }
            else
            {
                OffsetX = 10;
            }

        }
        q = Quaternion.Euler(q.eulerAngles + new Vector3(OffsetX, -20, 0));

        target.position = q * Vector3.forward * PlayerInfo.Quan_Distance + last.position;
        target.LookAt(last);

        LastRotation = LastRotation + new Vector3(0, -20, 0);

        current_index++;
        if (current_index >= count)
        {
            level = want_to;
            QuanSqeManager.Instance().Get();
        }
    }
}

public class SnakeQuanSeq : QuanSeq
{
    public new int count = 6;
    /// <summary>
    /// Starts false, so the first step turns -30 degrees; six alternating steps add up to zero yaw.
    /// </summary>
    public bool bLeft = false;
    public override void PlaceQuan(Transform last, Transform target)
    {
        Quaternion q = Quaternion.Euler(LastRotation);
        float OffsetX = 0;
        float OffsetY = 0;
        if (level != want_to)
        {
            if (want_to == Height_Level.High)
            {
                OffsetX = -10;
            }
            else
            {
                OffsetX = 10;
            }
        }
        if (bLeft)
        {
            OffsetY = 30;
            bLeft = false;
        }
        else
        {
            OffsetY = -30;
            bLeft = true;

        }
        q = Quaternion.Euler(q.eulerAngles + new Vector3(OffsetX, OffsetY, 0));

        target.position = q * Vector3.forward * PlayerInfo.Quan_Distance + last.position;
        target.LookAt(last);

        LastRotation = LastRotation + new Vector3(0, OffsetY, 0);

        current_index++;
        if (current_index >= count)
        {
            level = want_to;
            QuanSqeManager.Instance().Get();
        }
    }
}

public class QuanSqeManager
{
    private QuanSqeManager() { }
    static QuanSqeManager manager = null;
    public static QuanSqeManager Instance()
    {
        return manager == null ? manager = new QuanSqeManager() : manager;
    }

    public void Get()
    {

        Vector3 r=Vector3.zero;
        QuanSeq.Height_Level heigth = QuanSeq.Height_Level.Low;
        if (QuanSeq.current != null)
        {
            r = QuanSeq.current.LastRotation;
            heigth = QuanSeq.current.level;
        }

        // Range(0, 100) gives 0 to 99. 0-39 is straight (40%), 40-59 curves left and 60-79 curves
        // right (20% each). 80-99 is a snake only once FlyDistance exceeds 3000, otherwise
        // straight.
        int draw = UnityEngine.Random.Range(0, 100);
        if (draw < 40)
        {
            QuanSeq.current = new QuanSeq();
        }
        else if (draw < 60)
        {
            QuanSeq.current = new SinLeftQuanSqe();
        }
        else if (draw < 80)
        {
            QuanSeq.current = new SinRightQuanSqe();
        }
        else
        {
            QuanSeq.current = PlayerInfo.Runtime.FlyDistance > 3000 ?  new SnakeQuanSeq() : new QuanSeq();
        }
        QuanSeq.current.level = heigth;
        QuanSeq.Height_Level want = RandomLevel();
        // Redraws once if the first pick equals the current level, so the level changes with
        // probability 3/4.
        if (want == heigth)
        {
            want = RandomLevel();
        }
        QuanSeq.current.want_to = want;
        QuanSeq.current.LastRotation = r;
    }
    public QuanSeq.Height_Level RandomLevel()
    {
        // A draw under 50 gives 1, which is Low; otherwise 0, which is High.
        return (QuanSeq.Height_Level)((UnityEngine.Random.Range(0, 100) < 50) ? 1 : 0);
    }
}
