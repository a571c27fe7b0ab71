/*
 * File-system path helpers for a Unity project. They check whether a path is a directory and join
 * paths with forward slashes. They also find every folder named "Resources" under the Assets data
 * path and cut the trailing part off a separator-delimited path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class PathHelper
{
    public static bool PathIsDirectory(string absolutePath)
    {
        // GetAttributes throws when the path does not exist, so this only answers for existing
        // paths.
        var attribute = File.GetAttributes(absolutePath);
        return (attribute & FileAttributes.Directory) == FileAttributes.Directory;
    }

    public static string Combine(params string[] paths)
    {
        // Backslashes are replaced so the result always uses '/', whatever the platform separator.
        return Path.Combine(paths).Replace('\\', '/');
    }

    public static string[] GetResourcesDirectories()
    {
        List<string> resources = new List<string>();
        Stack<string> stack = new Stack<string>();
        // This is a depth-first walk with an explicit stack, so deep folder trees need no
        // recursion.
        stack.Push(Application.dataPath);
        while (stack.Count > 0)
        {
            string dir = stack.Pop();
            try
            {
                foreach (string d in Directory.GetDirectories(dir))
                {
                    // The name match is exact and case-sensitive. Resources folders are still
                    // pushed, so nested ones are found too.
                    if (Path.GetFileName(d).Equals("Resources"))
                    {
                        resources.Add(d);
                    }
                    stack.Push(d);
                }
            }
            catch
            {
                // An unreadable directory is logged and skipped, and the walk goes on with the
                // rest.
                Debug.LogError("Directory " + dir + " couldn't be read from.");
            }
        }
        return resources.ToArray();
    }

    // SubPath
    // * path: eg: "Assets/GameData/Resources/SpellBook/SpellBookPages/Standard"
    // * depth:
    //      ex: depth = 2 => return "SpellBook/SpellBookPages/Standard"
    //      ex: depth = 1 => return "SpellBookPages/Standard"
    //      ex: depth = 0 => return "Standard"
    public static string GetSubPath(string path, int depth, bool removeExtension = false, char sep = '/')
    {
        // Remove extension
        if (removeExtension)
        {
            // Only the last dot counts, so "a/b.c/d" would also be cut at that dot.
            int dotIndex = path.LastIndexOf('.');
            if (dotIndex >= 0)
            {
                path = path.Substring(0, dotIndex);
            }
        }
        // The scan goes from the end, and each separator uses up one level of depth. For "a/b/c"
        // with depth 1, the '/' before c drops depth to 0 and the '/' before b returns "b/c".
        for (int i = path.Length - 1; i >= 0; i--)
        {
            if (path[i] == sep)
            {
                if (depth > 0)
                {
                    depth--;
                    continue;
                }
                else
                {
                    return (path.Substring(i + 1));
                }
            }
        }
        // With fewer separators than depth, or none at all, the whole path is returned. A negative
        // depth acts like 0.
        return (path);
    }
}
