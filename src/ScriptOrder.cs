/*
 * An attribute that carries one integer, stored in its public order field.
 */
using System;

public class ScriptOrder : Attribute
{
    public int order;

    public ScriptOrder(int order)
    {
        this.order = order;
    }
}
