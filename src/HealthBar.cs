using UnityEngine;
using DG.Tweening;

/// <summary>
/// HP바를 표시해 줍니다. HP바의 속도도 제어가 가능합니다.
/// </summary>
public class HealthBar : MonoBehaviour
{
       
    /// <summary>
    /// Gets or sets the fill amount.
    /// </summary>
    /// <value>The fill amount.</value>
    public float fillAmount
    {
        
        // Reads Fore directly, so during a tween this returns the animated value, not the last
        // value set.
        get { return Fore.fillAmount;  }   
        // Fore eases with OutQuart over foreTime, where 0 jumps at once. Middle trails over
        // middleTime, so the gap shows recent damage. Values are fractions from 0 to 1.
        set
        {

            if (Middle != null)
            {
                DOTween.To(() => Middle.fillAmount, x => Middle.fillAmount = x, value, middleTime);
            }

            if (Fore != null)
            {
                DOTween.To(() => Fore.fillAmount, x => Fore.fillAmount = x, value, foreTime).SetEase(Ease.OutQuart);
                if(percentage != null)
                {
                    // P formats a fraction as a percentage with two decimals, e.g. 0.75 shows as
                    // 75.00% in en-US.
                    percentage.text = string.Format("{0:P}",value);
                }
               
            }
        }
      
    }
    /// <summary>
    /// The current health bar.
    /// </summary>
    public UI2DSprite Fore;

    /// <summary>
    /// The recent value of the current damage.
    /// </summary>
    public UI2DSprite Middle;


    public UILabel percentage;
    public float foreTime = 0;
    public float middleTime = 1.2f;
    void Start()
    {
        // Fore shows 0.1 until Init or the setter gives a value.
        Fore.fillAmount = 0.1f;
        if (percentage != null)
        {
            percentage.text = string.Format("{0:P}", Fore.fillAmount);
        }
        
    }

    public void Init()
    {
        Fore.fillAmount = 1;
        if (percentage != null)
        {
            percentage.text = string.Format("{0:P}",Fore.fillAmount);
        }
        if (Middle!=null)
            Middle.fillAmount = 1;

    }

    
}
