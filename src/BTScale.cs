/*
 * Each frame sizes this UI element as its realwidth by realheight scaled by the smaller of the
 * parent's width over 1032 and height over 600, so it keeps its aspect and fits inside the parent.
 */
using UnityEngine;

public class BTScale : MonoBehaviour {

    public RectTransform parentsize;
    public float realwidth;
    public float realheight;
	
	// Update is called once per frame
	void Update () {

        float wc = parentsize.rect.width / 1032f;
        float hc = parentsize.rect.height / 600f;
        float final = 0;
        // A 2064 by 900 parent gives wc 2 and hc 1.5, so final is 1.5.
        if (wc < hc)
        {
            final = wc;
        }
        else
        {
            final = hc;
        }

        gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(realwidth * final, realheight * final);

    }
}
