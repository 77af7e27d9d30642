using UnityEngine;

using DG.Tweening;

// ======================================== //
// SyneVo Instruction Object (InstructionObject.cs)
// -------------------------------------------
// Data for a single instruction shown by the
// Instructions Manager: its type, message text,
// whether it sticks and whether it may change color.
// ======================================== //

// Wrapper Class for Instructions Manager
public class InstructionObject
{ // InstructionObject

    public InstructionsManager.InstructionType InstructionType;

    public string NotifMessage;

    public bool Sticky;
    /// <summary>
    /// Color changes are allowed unless a creator turns them off.
    /// </summary>
    public bool ChangeColorEnabled = true;

} // END InstructionObject
