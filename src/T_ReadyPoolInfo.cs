using System;

/// <summary>
/// One pool to ready: the prefab's Resources path and how many copies it holds.
/// </summary>
[Serializable]
public class T_ReadyPoolInfo
{
    public string srcName;
    public int poolnum;
}
