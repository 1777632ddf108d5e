// Stand-in for the Oculus Utilities' OVRInspector (global): only its name is used, as a parameter type
// of the project's IOVRInspectorContext.
public class OVRInspector
{
}
