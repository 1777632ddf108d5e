/*
 * Inspector context contract in which every member takes a sub-context ID that selects the part.
 */
using UnityEngine;

public interface IOVRInspectorContext
{
  void SetContextActive(OVRInspector inspector, int subContextID, bool active);

  void BuildUI(OVRInspector inspector, int subContextID);

  string GetName(int subContextID);
}
