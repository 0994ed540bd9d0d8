/*
 * Declares a component that extends FrameRenderer with seven integer fields, a string array, an
 * enabled flag and thirty-nine virtual hook methods. Each hook takes one int and has an empty body
 * here, so a subclass overrides only the slots it needs and calls to the rest do nothing.
 */
using UnityEngine;

public class HookableComponent : FrameRenderer
{
  /// <summary>
  /// None of the seven integer fields is read or written by this class's own methods.
  /// </summary>
  public int Value1;
  public int Value2;
  public int Value3;
  public int Value4;
  public int Value5;
  public int Value6;
  public int Value7;
  /// <summary>
  /// Left null unless assigned, and nothing here checks it, so code indexing it must handle null or
  /// empty.
  /// </summary>
  public string[] Items;
  /// <summary>
  /// Starts true on every new instance; no method here reads it.
  /// </summary>
  public bool IsEnabled = true;

  /// <summary>
  /// The base body is empty, so an override need not call base and loses nothing by skipping it.
  /// </summary>
  public virtual void HookSlot01(int arg)
  {
  }

  public virtual void HookSlot02(int arg)
  {
  }

  public virtual void HookSlot03(int arg)
  {
  }

  public virtual void HookSlot04(int arg)
  {
  }

  public virtual void HookSlot05(int arg)
  {
  }

  public virtual void HookSlot06(int arg)
  {
  }

  public virtual void HookSlot07(int arg)
  {
  }

  public virtual void HookSlot08(int arg)
  {
  }

  public virtual void HookSlot09(int arg)
  {
  }

  public virtual void HookSlot10(int arg)
  {
  }

  public virtual void HookSlot11(int arg)
  {
  }

  public virtual void HookSlot12(int arg)
  {
  }

  public virtual void HookSlot13(int arg)
  {
  }

  public virtual void HookSlot14(int arg)
  {
  }

  public virtual void HookSlot15(int arg)
  {
  }

  public virtual void HookSlot16(int arg)
  {
  }

  public virtual void HookSlot17(int arg)
  {
  }

  public virtual void HookSlot18(int arg)
  {
  }

  public virtual void HookSlot19(int arg)
  {
  }

  public virtual void HookSlot20(int arg)
  {
  }

  public virtual void HookSlot21(int arg)
  {
  }

  public virtual void HookSlot22(int arg)
  {
  }

  public virtual void HookSlot23(int arg)
  {
  }

  public virtual void HookSlot24(int arg)
  {
  }

  public virtual void HookSlot25(int arg)
  {
  }

  public virtual void HookSlot26(int arg)
  {
  }

  public virtual void HookSlot27(int arg)
  {
  }

  public virtual void HookSlot28(int arg)
  {
  }

  public virtual void HookSlot29(int arg)
  {
  }

  public virtual void HookSlot30(int arg)
  {
  }

  public virtual void HookSlot31(int arg)
  {
  }

  public virtual void HookSlot32(int arg)
  {
  }

  public virtual void HookSlot33(int arg)
  {
  }

  public virtual void HookSlot34(int arg)
  {
  }

  public virtual void HookSlot35(int arg)
  {
  }

  public virtual void HookSlot36(int arg)
  {
  }

  public virtual void HookSlot37(int arg)
  {
  }

  public virtual void HookSlot38(int arg)
  {
  }

  /// <summary>
  /// Last of the thirty-nine slots; like the others it ignores its argument here.
  /// </summary>
  public virtual void HookSlot39(int arg)
  {
  }
  /// <summary>
  /// True while this overlay hides the map effects.
  /// </summary>
  public bool HidesEffects;
  /// <summary>
  /// Whether the open dialog may be closed by the back key.
  /// </summary>
  public bool CanClose = true;
}
