/*
 * Band variant that also returns the EditorHealth on the same object.
 */
using UnityEngine;

namespace ActionPool.Editor
{
	public class EditorHealthBand : EditorBand
    {
        public EditorHealth GetEditorHealth()
        {
            return GetComponent<EditorHealth>();
        }
    }
}
