/*
 * Draws an underline by cloning this Text object beside the original with the same parent, size
 * and scale, and replacing each character of the clone with an underscore. The other scripts on
 * the clone are removed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

[RequireComponent(typeof(Text))]
public class UnderLine : MonoBehaviour
{
    void Start()
    {
        RectTransform textTransform = transform as RectTransform;

        Transform cloneTransform = Instantiate(textTransform, textTransform.position, textTransform.rotation);

        MonoBehaviour[] monoBehaviours = cloneTransform.GetComponents<MonoBehaviour>();

        foreach (var classMonoBehaviour in monoBehaviours)
        {
            // The clone's copy of this script is destroyed with the other non-Text scripts, so the
            // clone does not make an underline of its own.
            if (classMonoBehaviour is Text)
            {
                continue;
            }

            Destroy(classMonoBehaviour);
        }

        cloneTransform.SetParent(textTransform.parent);
        cloneTransform.localScale = textTransform.localScale;

        var myText = cloneTransform.GetComponent<Text>();

        myText.rectTransform.sizeDelta = textTransform.sizeDelta;
        // "." matches any character except a newline, so "Hello" becomes "_____" and line breaks
        // are kept.
        myText.text = new Regex(".").Replace(myText.text, "_");
    }
}
