/*
 * Handle filled by ResourceAsyncLoader; read asset once isDone is true, and it may be null.
 */
using UnityEngine;

public class LoadAsyncRequest
{
    public Object asset;

    public bool isDone
    {
        get;
        set;
    }
}
