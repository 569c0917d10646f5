using UnityEngine;

namespace Assets.Scripts.Common.Helpers
{
    /// <summary>
    /// Points at the object that stands for this one's content, e.g. the instance a spawner made in its place.
    /// </summary>
    public class GetContent : MonoBehaviour
    {
        [SerializeField]
        private GameObject content;

        public GameObject Content
        {
            get { return content; }
            set { content = value; }
        }
    }
}
