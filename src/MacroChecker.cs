using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tells a macro (an auto-clicker) from a player by the clicks it is fed: of the last capacity
/// clicks younger than expireTime seconds, macroCount on the very same spot, or more than
/// limitClickCount in all, mark it as a macro until Restart.
/// </summary>
public class MacroChecker
{
    public class MacroInputData
    {
        public Vector3 position { get; private set; }
        public float time { get; private set; }

        public MacroInputData(Vector3 position)
        {
            this.position = position;
            time = Time.unscaledTime;
        }
    }

    int macroCount;
    int capacity;
    int expireTime;
    int limitClickCount;

    List<MacroInputData> inputs = new List<MacroInputData>();

    public bool isActive { get; private set; }
    public bool isMacro { get; private set; }

    public void Setting(int macroCount, int capacity, int expireTime, int limitClickCount)
    {
        this.macroCount = macroCount;
        this.capacity = capacity;
        this.expireTime = expireTime;
        this.limitClickCount = limitClickCount;
    }

    public void OnActiveMacro(bool value)
    {
        isActive = value;
    }

    public void Restart()
    {
        inputs.Clear();
        isMacro = false;
    }

    void Expire()
    {
        float now = Time.unscaledTime;
        inputs.RemoveAll(input => expireTime < now - input.time);
        while (0 < capacity && capacity < inputs.Count)
            inputs.RemoveAt(0);
    }

    public void Check(MacroInputData input)
    {
        if (!isActive || isMacro)
            return;

        inputs.Add(input);
        Expire();
    }

    public bool IsMacro()
    {
        if (isMacro)
            return true;

        Expire();
        if (0 < limitClickCount && limitClickCount < inputs.Count)
            isMacro = true;

        if (0 < macroCount)
        {
            foreach (MacroInputData input in inputs)
            {
                if (macroCount <= inputs.FindAll(other => other.position == input.position).Count)
                {
                    isMacro = true;
                    break;
                }
            }
        }
        return isMacro;
    }
}
