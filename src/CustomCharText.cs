/*
 * Draws a string of digits as a row of sprite children spaced charWidth apart. In Update, any
 * missing glyphs are cloned from charObj to the right of the rightmost child, then each child's
 * sprite is set from the text, and children beyond the text's length are cleared. PlayerController
 * and HighscoreManager write the text, and ScoreCentralizer rearranges the children.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using Random = UnityEngine.Random;

[Serializable]
public class CustomChar {
    public char character;
    public Sprite sprite;
}

public class CustomCharText : MonoBehaviour
{
    public GameObject charObj;

    public float charWidth;

    [TextArea]
    public string text;

    public List<CustomChar> customChars;

    char[] chars;

    void Update() {
        if (chars != text.ToCharArray()) {
            chars = text.ToCharArray();
            // Child objects are only ever added, never removed; a shorter text blanks its extra
            // glyphs.
            if (text.ToCharArray().Length > transform.childCount) {
                // -2000 marks "no children yet"; in that case the first glyph is placed one
                // charWidth right of charObj's own position.
                float xPos = -2000;
                float yPos = 0;
                for (int i = 0; i < transform.childCount; i++)
                {
                    xPos = Mathf.Max(xPos, transform.GetChild(i).transform.position.x);    
                    yPos = transform.GetChild(i).transform.position.y;
                }
                for (int i = transform.childCount; i < text.ToCharArray().Length; i++)
                {
                    // Each digit is used as an index, so customChars[d] must hold the sprite for
                    // digit d; e.g. "7" selects customChars[7].
                    charObj.GetComponent<SpriteRenderer>().sprite = customChars[(int)char.GetNumericValue(text.ToCharArray()[i])].sprite;
                    if (xPos == -2000) {
                        xPos = charObj.transform.position.x;
                    }
                    // e.g. one child at x 10, charWidth 8 and text "123" add glyphs at 18 and 26.
                    Instantiate(charObj, new Vector3(xPos + charWidth, yPos), transform.rotation, transform);
                    xPos += charWidth;
                }
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                // An empty text leaves every existing glyph as it was.
                if (text.ToCharArray().Length > 0) {
                    transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = i < text.ToCharArray().Length ? customChars[(int)char.GetNumericValue(text.ToCharArray()[i])].sprite : null;
                }
            }
        }
    }
}
