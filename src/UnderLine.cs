using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

/// <summary>
/// Draws an underline by placing a copy of this text beside it with every character replaced by an
/// underscore.
/// </summary>
[RequireComponent(typeof(Text))]
public class UnderLine : MonoBehaviour
{
    void Start()
    {
        RectTransform exitGameObject = transform as RectTransform;

        Transform cloneGameObject = Instantiate(exitGameObject, exitGameObject.position, exitGameObject.rotation);

        MonoBehaviour[] monoBehaviours = cloneGameObject.GetComponents<MonoBehaviour>();

        foreach (var classMonoBehaviour in monoBehaviours)
        {
            if (classMonoBehaviour is Text)
            {
                continue;
            }

            // Removing every other script from the copy keeps UnderLine from running again on it
            // and cloning endlessly.
            Destroy(classMonoBehaviour);
        }

        cloneGameObject.SetParent(exitGameObject.parent);
        cloneGameObject.localScale = exitGameObject.localScale;

        var myText = cloneGameObject.GetComponent<Text>();

        myText.rectTransform.sizeDelta = exitGameObject.sizeDelta;
        // "." does not match newlines, so line breaks survive, e.g. "Exit" becomes "____".
        myText.text = new Regex(".").Replace(myText.text, "_");
    }
}
