/*
 * Creates a dialog section from a Resources prefab and sets the IDS of the first
 * VocabularyTextSetter on or under it. The two subclasses only fix the prefab path, one for titles
 * and one for body text.
 */
using Assets.Scripts.Billiards.App.Components;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.ModalWindowsManager.Elements
{
    /// <summary>
    /// A dialog section made from a prefab whose text shows the vocabulary text of ids.
    /// </summary>
    public abstract class TextDialogWindowElement : DialogWindowElement
    {
        private readonly string prefabPath;
        private readonly string ids;

        protected TextDialogWindowElement(string prefabPath, string ids)
        {
            this.prefabPath = prefabPath;
            this.ids = ids;
        }

        public GameObject Create()
        {
            var element = Object.Instantiate(Resources.Load<GameObject>(prefabPath));
            // Setting IDS calls Set with no formatter or parameters, which clears any the prefab's
            // setter had. The text updates now if the setter is enabled and injected, and
            // otherwise its Start shows it later.
            element.GetComponentInChildren<VocabularyTextSetter>().IDS = ids;
            return element;
        }
    }

    public class TitleTextDialogWindowElement : TextDialogWindowElement
    {
        public TitleTextDialogWindowElement(string ids) : base("Prefabs/ModalWindow/Elements/TitleText", ids)
        {
        }
    }

    public class ContentTextDialogWindowElement : TextDialogWindowElement
    {
        public ContentTextDialogWindowElement(string ids) : base("Prefabs/ModalWindow/Elements/ContentText", ids)
        {
        }
    }
}
