// Stand-in for iTween's path component: a name and its nodes, found by name.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    /// <summary>The nodes of the active path of that name.</summary>
    public static Vector3[] GetPath(string requestedName)
    {
        var path = Engine.Components<iTweenPath>().FirstOrDefault(p => p.pathName == requestedName);
        if (path == null) Debug.Log("No path with that name (" + requestedName + ") exists!");
        return path?.nodes.ToArray();
    }
}
