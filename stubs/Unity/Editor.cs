// Stand-in for the Unity editor (not the editor): custom inspectors, serialized objects and the
// one GUI call the scripts make, which draws a line of text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace UnityEditor
{
    [AttributeUsage(AttributeTargets.Class)]
    public class CustomEditor : Attribute
    {
        internal readonly Type inspectedType;

        public CustomEditor(Type inspectedType)
        {
            this.inspectedType = inspectedType;
        }
    }

    public class Editor
    {
        public UnityEngine.Object target { get; private set; }
        public SerializedObject serializedObject { get; private set; }

        /// <summary> The editor whose CustomEditor names the object's type, enabled; else the default one. </summary>
        public static Editor CreateEditor(UnityEngine.Object targetObject)
        {
            Type editorType = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.GetCustomAttribute<CustomEditor>()?.inspectedType == targetObject.GetType())
                ?? typeof(Editor);

            Editor editor = (Editor)Activator.CreateInstance(editorType);
            editor.target = targetObject;
            editor.serializedObject = new SerializedObject(targetObject);
            Engine.Send(editor, "OnEnable");
            return editor;
        }

        /// <summary> The default inspector: every serialized field. </summary>
        public virtual void OnInspectorGUI()
        {
            serializedObject.Update();

            foreach (FieldInfo field in Engine.SerializedFields(target.GetType()))
                EditorGUILayout.PropertyField(serializedObject.FindProperty(field.Name));
        }
    }

    public class SerializedObject
    {
        private readonly List<SerializedProperty> properties = new List<SerializedProperty>();

        public SerializedObject(UnityEngine.Object obj)
        {
            targetObject = obj;
        }

        public UnityEngine.Object targetObject { get; private set; }

        /// <summary> Null where the target has no serialized field of that name. </summary>
        public SerializedProperty FindProperty(string propertyPath)
        {
            FieldInfo fieldInfo = Engine.SerializedFields(targetObject.GetType()).FirstOrDefault(f => f.Name == propertyPath);

            if (fieldInfo == null)
                return null;

            SerializedProperty property = new SerializedProperty(fieldInfo, fieldInfo.GetValue(targetObject));
            properties.Add(property);
            return property;
        }

        /// <summary> Reads the target's values into the properties found so far. </summary>
        public void Update()
        {
            foreach (SerializedProperty property in properties)
                property.value = property.fieldInfo.GetValue(targetObject);
        }

        public bool ApplyModifiedProperties()
        {
            bool changed = false;

            foreach (SerializedProperty property in properties)
            {
                if (!Equals(property.fieldInfo.GetValue(targetObject), property.value))
                {
                    property.fieldInfo.SetValue(targetObject, property.value);
                    changed = true;
                }
            }

            return changed;
        }
    }

    public class SerializedProperty
    {
        internal readonly FieldInfo fieldInfo;
        internal object value;

        internal SerializedProperty(FieldInfo fieldInfo, object value)
        {
            this.fieldInfo = fieldInfo;
            this.value = value;
        }

        public string name { get { return fieldInfo.Name; } }

        /// <summary> The name as the inspector shows it: m_IsOn gives "Is On". </summary>
        public string displayName
        {
            get
            {
                string bare = name.StartsWith("m_") ? name.Substring(2) : name.TrimStart('_');
                StringBuilder builder = new StringBuilder();

                for (int i = 0; i < bare.Length; i++)
                {
                    if (i > 0 && char.IsUpper(bare[i]) && !char.IsUpper(bare[i - 1]))
                        builder.Append(' ');
                    builder.Append(i == 0 ? char.ToUpper(bare[i]) : bare[i]);
                }

                return builder.ToString();
            }
        }
    }

    public static class EditorGUILayout
    {
        /// <summary> What the inspector drew, a line per field. </summary>
        public static readonly List<string> DrawnLines = new List<string>();

        /// <summary>
        /// Draws nothing: it records a text line and always returns false, whereas Unity's returns
        /// true for an expanded property with children when children are not included.
        /// </summary>
        public static bool PropertyField(SerializedProperty property)
        {
            if (property == null)
                throw new ArgumentNullException(nameof(property));

            string shown = property.value is UnityEngine.Object reference ? reference.ToString()
                : property.value == null && typeof(UnityEngine.Object).IsAssignableFrom(property.fieldInfo.FieldType) ? "None (" + property.fieldInfo.FieldType.Name + ")"
                : Convert.ToString(property.value, System.Globalization.CultureInfo.InvariantCulture);

            DrawnLines.Add(property.displayName + ": " + shown);
            return false;
        }
    }
}

namespace UnityEditor.UI
{
    /// <summary>
    /// Has no CustomEditor attribute here, so CreateEditor chooses it only through a subclass that
    /// carries one; in Unity, ToggleEditor is registered for Toggle and its subclasses and derives
    /// from SelectableEditor.
    /// </summary>
    public class ToggleEditor : Editor
    {
        /// <summary>
        /// Empty here, whereas Unity's ToggleEditor.OnEnable looks up the toggle's serialized
        /// properties.
        /// </summary>
        protected virtual void OnEnable()
        {
        }

        /// <summary> The toggle's own fields. </summary>
        public override void OnInspectorGUI()
        {
            serializedObject.Update();

            foreach (FieldInfo field in Engine.SerializedFields(typeof(UnityEngine.UI.Toggle)))
                EditorGUILayout.PropertyField(serializedObject.FindProperty(field.Name));

            serializedObject.ApplyModifiedProperties();
        }
    }
}
