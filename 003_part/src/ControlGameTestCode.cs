/*
 * Declares a single global static flag, isExecutionTestCode, initialised to true.
 */
using UnityEngine;

public class ControlGameTestCode
{
    public static bool isExecutionTestCode = true;
}
