/*
 * Extends Unity's toggle inspector for FilterDisplayItem, drawing the serialized DisplayText field
 * above the standard toggle controls.
 */
using UnityEngine;
using UnityEditor;
using UnityEditor.UI;

[CustomEditor(typeof(FilterDisplayItem))]
public class FilterDisplayItemEditor : ToggleEditor
{
    SerializedProperty displayTextProperty;

    protected override void OnEnable()
    {
        base.OnEnable();
        // The property name must match the serialized field exactly, or FindProperty returns null.
        displayTextProperty = base.serializedObject.FindProperty("DisplayText");
    }

    public override void OnInspectorGUI()
    {
        base.serializedObject.Update();
        EditorGUILayout.PropertyField(displayTextProperty);
        // Commits the DisplayText edit before the base toggle inspector draws.
        base.serializedObject.ApplyModifiedProperties();

        base.OnInspectorGUI();
    }
}
