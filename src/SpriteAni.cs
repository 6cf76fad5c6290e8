/*
 * Plays a frame animation on the object's UI2DSprite by advancing mIndex every framerate seconds
 * and assigning nextSprite. Playback runs forward, or bounces when IsPingPong is set, and it
 * either loops or ends once. At the end it calls OnAniFinishedCallback, then destroys the object,
 * hides and rewinds it, or holds the last frame.
 */
using UnityEngine;

public class SpriteAni : MonoBehaviour 
{
    public delegate void OnAniFinished(GameObject g);
	public bool loop = false;
	public bool InVisibleAfterAni=false;
	public bool IsPingPong = false;
	bool m_isPingPongReverse;
	public Sprite[] frames;
    public OnAniFinished OnAniFinishedCallback;

    public bool destoryAfterAni = true;
	
    UI2DSprite                                 mNguiSprite;
    public int                                 mIndex = 0;
    public float                               framerate = 0.5f;
    float                                      mDelta = 0f;
	bool updatedone= false;
  
    void Start () 
    {
        mNguiSprite = GetComponent<UI2DSprite>();
    }
    
    // Unity Native methods
    void OnEnable()
    {
        mNguiSprite = GetComponent<UI2DSprite>();
    }
    
    /// <summary>
    /// Rewinds to frame 0 so the next enable plays from the beginning, even after a finished
    /// one-shot run. This requires a UI2DSprite and at least one frame.
    /// </summary>
    public void OnDisable()
    {
        mIndex = 0;
        updatedone = false;
        mNguiSprite.sprite2D = frames[mIndex];
        mNguiSprite.nextSprite = frames[mIndex];
    }
    
    void Update()
    {
		if(updatedone)
            return;
		
       // Needs at least two frames and a positive framerate; otherwise the sprite is left
       // unchanged.
       if (frames.Length > 1 && Application.isPlaying && framerate > 0)
        {
            mDelta += Time.deltaTime;
            
           
            // At most one frame advances per Update, and leftover time is dropped when mDelta
            // resets to zero.
            if (framerate < mDelta)
            {
                mDelta = 0f; 
				
				 if (IsPingPong) {
									if (m_isPingPongReverse) {mIndex--;}
									else { mIndex++;}
				
								} else {mIndex++;}
				
               
                    if (mIndex < 0 || mIndex>= frames.Length)
                    {
                       if (loop)
                    {
							if (IsPingPong) {
									m_isPingPongReverse = !m_isPingPongReverse;
									// With 4 frames, running forward to index 4 reverses to 2, so
									// the end frame is not shown twice. Running back past 0
									// resumes at 1.
									if(mIndex<0){mIndex= 1;}
									if(mIndex>=frames.Length){mIndex= frames.Length-2;}
								} else {
										mIndex = 0;
								}
						
                    }
                    else
                    {
                        updatedone = true;
                        {
                            if (OnAniFinishedCallback != null)
                            {
                                OnAniFinishedCallback(gameObject);
                            }
                            // Destruction takes priority over InVisibleAfterAni, and
                            // destoryAfterAni defaults to true.
                            if (destoryAfterAni)
                            {
                                Destroy(gameObject);
                            }
                            else if (InVisibleAfterAni)
                            {
                                // Cleared so a later enable plays again. The SetActive(false)
                                // below also triggers OnDisable, which rewinds.
                                updatedone = false;
                                gameObject.SetActive(false);
                                mIndex = 0;
                            }
                        }
                    }
                }
                // Skips the assignment after a one-shot run ends with the index past the end, so
                // the final frame stays shown.
                if (mIndex < frames.Length)
                {
                    mNguiSprite.nextSprite = frames[mIndex];
                }
            }
        }
    }
}
