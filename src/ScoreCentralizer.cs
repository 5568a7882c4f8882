/*
 * Keeps the glyph children of a score text centred on the first glyph's original position.
 * Whenever the child count grows, the middle child is placed at that point and the others are laid
 * out charWidth apart on either side of it. For an even count, the left of the two middle children
 * is used and shifted half a charWidth left.
 */
using UnityEngine;

public class ScoreCentralizer : MonoBehaviour
{
    private Vector3 initCentralPosition;

    public float charWidth;

    /// <summary>
    /// Starting at 1 means a single glyph is never moved.
    /// </summary>
    private int currentChars = 1;

    // Update is called once per frame
    void Update()
    {
        if (currentChars < transform.childCount) {
            if (transform.childCount > 0) {
                // A zero vector means no centre has been recorded yet; it is taken once from child
                // 0 and then reused.
                if (initCentralPosition == Vector3.zero) {
                    initCentralPosition = transform.GetChild(0).position;
                }
                int centerChildIndex;
                if (transform.childCount % 2 == 0) {
                    // e.g. with the centre at x 0 and charWidth 8, two children go to -4 and 4,
                    // and three go to -8, 0 and 8.
                    centerChildIndex = transform.childCount/2 - 1;
                    transform.GetChild(centerChildIndex).position = new Vector3(initCentralPosition.x - charWidth/2, initCentralPosition.y, initCentralPosition.z); 
                }
                else {
                    centerChildIndex = (transform.childCount - 1)/2;
                    transform.GetChild(centerChildIndex).position = new Vector3(initCentralPosition.x, initCentralPosition.y, initCentralPosition.z);
                }
                for (int i = centerChildIndex + 1; i < transform.childCount; i++)
                {
                    transform.GetChild(i).position = new Vector3(transform.GetChild(i - 1).position.x + charWidth, transform.GetChild(centerChildIndex).position.y, transform.GetChild(centerChildIndex).position.z);
                }
                for (int i = centerChildIndex - 1; i >= 0; i--)
                {
                    transform.GetChild(i).position = new Vector3(transform.GetChild(i + 1).position.x - charWidth, transform.GetChild(centerChildIndex).position.y, transform.GetChild(centerChildIndex).position.z);
                }
            }
            currentChars = transform.childCount;
        }
    }
}
