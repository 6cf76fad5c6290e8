/*
 * Counts a UILabel up or down toward a target number over several frames. SetNum sets the target,
 * and LateUpdate closes a growing share of the gap each frame. SetInitNum shows a value at once
 * with no count.
 */
using UnityEngine;

public class IncreasingNum : MonoBehaviour {

    UILabel label;
    long ToNum;
    long DisplayNum;
    double CurrentNum;
    float rate =0.02f;
    public bool comma = true;

    void Awake()
    {
        label = GetComponent<UILabel>();
    }

    void LateUpdate()
    {
        if(ToNum != DisplayNum)
        {
            rate +=0.002f;
            // The share grows by 0.002 per frame, so the count eases out yet speeds up. After
            // SetNum sets rate to 0.01, a gap of 1000 first closes by 12.
            CurrentNum += (ToNum - CurrentNum) * rate ;

            // Snaps once the gap is under 1, so the approach ends and the count stops.
            if(System.Math.Abs(ToNum- CurrentNum)<1)
            {
                CurrentNum = DisplayNum = ToNum;
            }

            DisplayNum = (long)System.Math.Round(CurrentNum);
            if(comma)
                label.text = DisplayNum.ToString("#,##0");
            else
                label.text = DisplayNum.ToString();
        }
    }

    public void SetInitNum(long _num)
    {
        label = GetComponent<UILabel>();
        if(comma)
            label.text = _num.ToString("#,##0");
        else
            label.text = _num.ToString();
        CurrentNum = DisplayNum = ToNum = _num;
    }

    public void SetNum(long _num)
    {
        if(label == null)
        {
            label = GetComponent<UILabel>();
        }

        // A count still running is finished at once.
        if(ToNum!= DisplayNum) 
        {
            CurrentNum = DisplayNum = ToNum;
            if(comma)
                label.text = DisplayNum.ToString("#,##0");
            else
                label.text = DisplayNum.ToString();
        }
        // The count starts from the number shown now.
        CurrentNum = DisplayNum;
        ToNum = _num;

        rate = 0.01f;
    }

}
