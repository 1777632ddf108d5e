/*
 * In Awake, fills each public field whose name starts with "YK" from the child transform of the
 * same name. GameObject fields get the child object, and any other field gets the component looked
 * up by its type name. Fields with no matching child keep their value.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Reflection;

public class YKUIParent : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        // GetType returns the runtime type, so fields declared on subclasses are filled too.
        FieldInfo[] fields = this.GetType().GetFields();

        foreach(FieldInfo fieldInfo in fields)
        {
            if(fieldInfo.Name.StartsWith("YK"))
            {
                var ykObject = transform.Find(fieldInfo.Name);
                if(fieldInfo.FieldType.Name == "GameObject" && ykObject !=null)
                {
                    fieldInfo.SetValue(this, ykObject.gameObject);
                }else if (ykObject != null)
                {
                    fieldInfo.SetValue(this, ykObject.GetComponent(fieldInfo.FieldType.Name));
                }
            }

        }
	}
}
