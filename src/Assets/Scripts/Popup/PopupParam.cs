/*
 * Argument type for popup Init methods, which cast getValue's result.
 */
using UnityEngine;

public abstract class PopupParam
{
    public abstract void setValue();
    public abstract PopupParam getValue();
}
