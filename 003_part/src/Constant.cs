/*
 * Declares one shared string constant holding a package-name prefix.
 */
using UnityEngine;

public class Constant
{

    public const string JAR_PACKAGENAME_PREFEX =       "com.dorteza.";
}
