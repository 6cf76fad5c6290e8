/*
 * Blinks this object's UI2DSprite while it is enabled. It shows the sprite for one flicktime, then
 * switches the alpha between 0 and 1 every flicktime. OnEnable starts the loop by name and
 * OnDisable stops it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class Flicker : MonoBehaviour
{

        UI2DSprite Image;

        public float flicktime = 0.2f;



        IEnumerator flickering()
        {

           
                yield return new WaitForSeconds(flicktime);


                while(true)
                {

                        // Any alpha other than exactly 0 counts as visible.
                        if(Image.alpha == 0)      Image.alpha = 1;
                        else Image.alpha = 0;

                        yield return new WaitForSeconds(flicktime);
                }




        }


        public void OnEnable()
        {
                Image = GetComponent<UI2DSprite>();
                Image.alpha = 1;
                StartCoroutine("flickering");
        }


        public void OnDisable()
        {

                StopCoroutine("flickering");
        }
}
