/*
 * Attribute that carries an integer execution order for the class it marks.
 */
using UnityEngine;
using System;

namespace IVR
{
/// <summary>
/// 执行顺序
/// </summary>
public class ScriptOrder : Attribute {
    public int order;
    public ScriptOrder(int order) {
        this.order = order;
    }
}
}
