/*
 * Builds scene objects in code. Obj makes a named object, optionally parented, and sets its active
 * state; Add, Label and Btn each build on Obj and add one component. The GameObject overloads hand
 * the parent's transform to the Component ones. Placeholders, called on finished roots, uses
 * reflection to fill each serialized engine-typed reference still unset with a new blank object,
 * so scripts written for a scene can run without one.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// What a scene file holds, made in code: objects, components, texts, buttons, and blank
    /// placeholders for the references a scene leaves to art.
    /// </summary>
    public static class Build
    {
        public static GameObject Obj(string _name, Component _parent = null, bool _active = true)
        {
            GameObject go = new GameObject(_name);
            if (_parent != null)
                go.transform.SetParent(_parent.transform, false);
            go.SetActive(_active);
            return go;
        }

        public static GameObject Obj(string _name, GameObject _parent, bool _active = true)
        {
            // A null GameObject parent becomes a null Component, which gives a root object.
            return Obj(_name, _parent == null ? null : _parent.transform, _active);
        }

        public static T Add<T>(string _name, Component _parent = null, bool _active = true) where T : Component
        {
            return Obj(_name, _parent, _active).AddComponent<T>();
        }

        public static T Add<T>(string _name, GameObject _parent, bool _active = true) where T : Component
        {
            return Obj(_name, _parent, _active).AddComponent<T>();
        }

        public static Text Label(string _name, Component _parent, string _text = "", bool _active = true)
        {
            Text text = Add<Text>(_name, _parent, _active);
            text.text = _text;
            return text;
        }

        public static Text Label(string _name, GameObject _parent, string _text = "", bool _active = true)
        {
            return Label(_name, _parent.transform, _text, _active);
        }

        public static Button Btn(string _name, Component _parent, UnityAction _onClick, bool _active = true)
        {
            Button button = Add<Button>(_name, _parent, _active);
            if (_onClick != null)
                button.onClick.AddListener(_onClick);
            return button;
        }

        public static Button Btn(string _name, GameObject _parent, UnityAction _onClick, bool _active = true)
        {
            return Btn(_name, _parent.transform, _onClick, _active);
        }

        /// <summary>
        /// Gives every unset engine-typed reference of the scripts under the roots a blank object
        /// named after the field: under the script's uiBox when it has one, so it shows and hides
        /// with the box.
        /// </summary>
        public static void Placeholders(params GameObject[] _roots)
        {
            foreach (GameObject root in _roots)
            {
                foreach (MonoBehaviour script in root.GetComponentsInChildren<MonoBehaviour>(true))
                {
                    // Unity's own components are skipped; only game scripts get placeholders.
                    if (script.GetType().Namespace != null && script.GetType().Namespace.StartsWith("UnityEngine"))
                        continue;
                    FieldInfo uiBox = script.GetType().GetField("uiBox");
                    // DeclaredOnly returns one class's fields, so each class from the script's
                    // type up to MonoBehaviour is walked to reach base classes' private fields.
                    for (Type type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                    {
                        foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            // Only fields Unity serializes count: public ones or those marked
                            // SerializeField.
                            if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null)
                                continue;
                            // The cast turns non-engine values into null, so they pass on to
                            // Blank, which makes nothing for them; Unity's null test also counts a
                            // destroyed object as unset.
                            if (!(field.GetValue(script) as UnityEngine.Object == null))
                                continue;
                            // Fields are filled in order, so an unset uiBox filled by this loop
                            // takes the fields after it but not those before; uiBox itself always
                            // goes under the script.
                            GameObject box = uiBox == null || field == uiBox ? null : uiBox.GetValue(script) as GameObject;
                            Component parent = box != null ? (Component)box.transform : script.transform;
                            object blank = Blank(field.FieldType, field.Name, parent);
                            if (blank != null)
                                field.SetValue(script, blank);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Example: an unset public Text named title on a script whose uiBox is set becomes an
        /// object "title" under uiBox with a Text added.
        /// </summary>
        static object Blank(Type _type, string _name, Component _parent)
        {
            if (_type == typeof(GameObject))
                return Obj(_name, _parent);
            if (_type == typeof(Transform) || _type == typeof(RectTransform))
                return Obj(_name, _parent).transform;
            // Any other concrete engine component except Camera is added to a new object.
            if (typeof(Component).IsAssignableFrom(_type) && !_type.IsAbstract && _type.Namespace != null
                && _type.Namespace.StartsWith("UnityEngine") && _type != typeof(Camera))
                return Obj(_name, _parent).AddComponent(_type);
            return null;
        }
    }
}
