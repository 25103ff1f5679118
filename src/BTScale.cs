/*
 * Resizes this RectTransform every frame to realwidth by realheight, scaled by the smaller of the
 * parent's ratios to a 1032 by 600 layout, so its proportions are kept.
 */
using UnityEngine;
using UnityEngine.UI;

public class BTScale : MonoBehaviour {

    public RectTransform parentsize;


    public float realwidth;
    public float realheight;
   

    // Update is called once per frame
    void Update () {
        float w = parentsize.rect.width / 1032;
        float h = parentsize.rect.height / 600;
        float scale = 0;

        // For a 2064 by 900 parent, w is 2 and h is 1.5, so the scale is 1.5.
        if (w < h)
        {
            scale = w;
        }
        else
        {
            scale = h;
        }

        gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(realwidth * scale, realheight * scale);
    }
}
