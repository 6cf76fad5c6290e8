/*
 * Animates the alpha of this object's UI2DSprite each time it is enabled. With fadeout set,
 * FadeOut raises it from 0 to full and keeps the object; otherwise FadeIn lowers it from 1 to 0
 * and then destroys the object. Both take about fadetime seconds in steps of 0.05 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class FadeInOut : MonoBehaviour
{

        
        UI2DSprite fadeimage;

        public bool fadeout = true;
        public float fadetime = 1f;



        void OnEnable()
        {
                fadeimage = GetComponent<UI2DSprite>();
                if(fadeout)
                         StartCoroutine("FadeOut");
                else
                        StartCoroutine("FadeIn");

        }

 
        IEnumerator FadeIn()
        {

                float alpha = 1f;

                // Each step changes alpha by 0.05/fadetime; the bound one step past 0 lets the
                // step near 0 still apply despite float rounding.
                while(alpha >= -1*(0.05f/fadetime))
                {
                        fadeimage.alpha = alpha;
                         
                        // The waits use scaled time, so the fade halts while timeScale is 0.
                        yield return new WaitForSeconds(0.05f);
                        alpha -= 0.05f/fadetime;
                }

                Destroy(this.gameObject);

        }




        IEnumerator FadeOut()
        {

                float alpha = 0f;

                while(alpha <= 1 + (0.05f/fadetime))
                {
                        fadeimage.alpha = alpha;
                        yield return new WaitForSeconds(0.05f);
                        alpha += 0.05f/fadetime;
                }



        }
		
}
