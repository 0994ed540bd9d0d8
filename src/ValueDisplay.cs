/// <summary>
/// Stores a number, an upper limit and a copy of a third number capped at that limit, and turns the
/// number into display text according to the sbyte Mode given to the constructor. Each
/// SetValueLabel method writes all three numbers and caps the copy. It then chooses one of two
/// sources for Text, each tied to a mode number the method tests: the Label of the record that
/// Monster.GetOrCreateRecord returns for the number, or an entry of the static Labels table. Each
/// RefreshLookupText method repeats only the record lookup, using the stored Value, so Value must
/// already be set by a SetValueLabel call or by direct assignment. Text starts empty and keeps its
/// last content whenever no tested mode matches.
/// </summary>
public class ValueDisplay {
    /// <summary>
    /// Named mode numbers; the methods compare Mode against literal values, and 4 through 8 have no
    /// named constant here.
    /// </summary>
    public const sbyte ModeAlternate = 2;
    public const sbyte ModeIndexed = 1;
    public const sbyte ModeCyclic = 3;
    public const sbyte ModeLookup = 0;
    /// <summary>
    /// Public and read at each call, so changing it after construction changes which branch later
    /// calls take.
    /// </summary>
    public sbyte Mode;
    /// <summary>
    /// Raw number passed to the last SetValueLabel call; it is both the record lookup key and the
    /// Labels index, and it is never capped.
    /// </summary>
    public short Value;
    public short Maximum;
    /// <summary>
    /// The third argument after capping at Maximum; nothing enforces a lower bound, so negative
    /// input stays negative.
    /// </summary>
    public short ClampedValue;
    /// <summary>
    /// All three fields are written before any branch, so they update even when Mode matches
    /// neither test. Mode 0 takes the record label and returns, so the Labels branch cannot also
    /// run. Mode 1 reads the table. Any other Mode leaves Text as it was.
    /// </summary>
    public void SetValueLabelMode1WhenMode0(short value, short maximum, short clampedValue) {
        Value = value;
        Maximum = maximum;
        ClampedValue = clampedValue;
        // Worked case: maximum 5 with clampedValue 9 stores 5, while clampedValue 3 stays 3; an
        // equal value is kept unchanged.
        if (ClampedValue > Maximum) {
            ClampedValue = Maximum;
        }
        if (Mode == 0) {
            // The key is the argument value, not the capped copy, so capping never affects the
            // label.
            Text = Monster.GetOrCreateRecord(value).Label;
            return;
        }
        if (Mode == 1) {
            // value must lie from 0 to 8 to index the nine-entry table. Outside that range the
            // indexer throws IndexOutOfRangeException, and by then Value, Maximum and ClampedValue
            // have already been overwritten.
            Text = Labels[value];
        }
    }
    /// <summary>
    /// Static and shared by every instance, so a change to an entry shows in the table lookups of
    /// all displays.
    /// </summary>
    public static string[] Labels = new string[]{"aa", "bb", "cc", "dd", "ee", "ff", "gg", "hh", "jj"};
    /// <summary>
    /// Same steps as SetValueLabelMode1WhenMode0, except that the table branch fires for Mode 8.
    /// </summary>
    public void SetValueLabelMode8WhenMode0(short value, short maximum, short clampedValue) {
        Value = value;
        Maximum = maximum;
        ClampedValue = clampedValue;
        if (ClampedValue > Maximum) {
            ClampedValue = Maximum;
        }
        if (Mode == 0) {
            Text = Monster.GetOrCreateRecord(value).Label;
            return;
        }
        if (Mode == 8) {
            Text = Labels[value];
        }
    }
    /// <summary>
    /// Reads the stored Value, so it reflects the last value written rather than any argument; it
    /// touches no field but Text, and does nothing unless Mode is 0.
    /// </summary>
    public void RefreshLookupTextMode0() {
        if (Mode == 0) {
            Text = Monster.GetOrCreateRecord(Value).Label;
        }
    }
    /// <summary>
    /// The table branch fires for Mode 4; Mode 0 still takes the record label first.
    /// </summary>
    public void SetValueLabelMode4WhenMode0(short value, short maximum, short clampedValue) {
        Value = value;
        Maximum = maximum;
        ClampedValue = clampedValue;
        if (ClampedValue > Maximum) {
            ClampedValue = Maximum;
        }
        if (Mode == 0) {
            Text = Monster.GetOrCreateRecord(value).Label;
            return;
        }
        if (Mode == 4) {
            Text = Labels[value];
        }
    }
    /// <summary>
    /// The table branch fires for Mode 7; Mode 0 takes the record label.
    /// </summary>
    public void SetValueLabelMode7WhenMode0(short value, short maximum, short clampedValue) {
        Value = value;
        Maximum = maximum;
        ClampedValue = clampedValue;
        if (ClampedValue > Maximum) {
            ClampedValue = Maximum;
        }
        if (Mode == 0) {
            Text = Monster.GetOrCreateRecord(value).Label;
            return;
        }
        if (Mode == 7) {
            Text = Labels[value];
        }
    }
    /// <summary>
    /// The table branch fires for Mode 3, the value of ModeCyclic; Mode 0, the value of ModeLookup,
    /// takes the record label.
    /// </summary>
    public void SetValueLabelMode3WhenMode0(short value, short maximum, short clampedValue) {
        Value = value;
        Maximum = maximum;
        ClampedValue = clampedValue;
        if (ClampedValue > Maximum) {
            ClampedValue = Maximum;
        }
        if (Mode == 0) {
            Text = Monster.GetOrCreateRecord(value).Label;
            return;
        }
        if (Mode == 3) {
            Text = Labels[value];
        }
    }
    /// <summary>
    /// The table branch fires for Mode 2, the value of ModeAlternate.
    /// </summary>
    public void SetValueLabelMode2WhenMode0(short value, short maximum, short clampedValue) {
        Value = value;
        Maximum = maximum;
        ClampedValue = clampedValue;
        if (ClampedValue > Maximum) {
            ClampedValue = Maximum;
        }
        if (Mode == 0) {
            Text = Monster.GetOrCreateRecord(value).Label;
            return;
        }
        if (Mode == 2) {
            Text = Labels[value];
        }
    }
    /// <summary>
    /// Roles swap here: Mode 1 takes the record label and returns, while Mode 0 indexes Labels, so
    /// the same value can yield different text from SetValueLabelMode1WhenMode0.
    /// </summary>
    public void SetValueLabelMode0WhenMode1(short value, short maximum, short clampedValue) {
        Value = value;
        Maximum = maximum;
        ClampedValue = clampedValue;
        if (ClampedValue > Maximum) {
            ClampedValue = Maximum;
        }
        if (Mode == 1) {
            Text = Monster.GetOrCreateRecord(value).Label;
            return;
        }
        if (Mode == 0) {
            Text = Labels[value];
        }
    }
    /// <summary>
    /// Record lookup guarded by Mode 1 instead of Mode 0; it uses the stored Value.
    /// </summary>
    public void RefreshLookupTextMode1A() {
        if (Mode == 1) {
            Text = Monster.GetOrCreateRecord(Value).Label;
        }
    }
    /// <summary>
    /// Mode 1 gives the record label and Mode 7 the table entry; Mode 0 leaves Text unchanged.
    /// </summary>
    public void SetValueLabelMode7WhenMode1(short value, short maximum, short clampedValue) {
        Value = value;
        Maximum = maximum;
        ClampedValue = clampedValue;
        if (ClampedValue > Maximum) {
            ClampedValue = Maximum;
        }
        if (Mode == 1) {
            Text = Monster.GetOrCreateRecord(value).Label;
            return;
        }
        if (Mode == 7) {
            Text = Labels[value];
        }
    }
    /// <summary>
    /// Same tests as SetValueLabelMode3WhenMode0: Mode 0 for the record and Mode 3 for the table.
    /// </summary>
    public void SetValueLabelMode3WhenMode0B(short value, short maximum, short clampedValue) {
        Value = value;
        Maximum = maximum;
        ClampedValue = clampedValue;
        if (ClampedValue > Maximum) {
            ClampedValue = Maximum;
        }
        if (Mode == 0) {
            Text = Monster.GetOrCreateRecord(value).Label;
            return;
        }
        if (Mode == 3) {
            Text = Labels[value];
        }
    }
    public void RefreshLookupTextMode1B() {
        if (Mode == 1) {
            Text = Monster.GetOrCreateRecord(Value).Label;
        }
    }
    public void RefreshLookupTextMode1C() {
        if (Mode == 1) {
            Text = Monster.GetOrCreateRecord(Value).Label;
        }
    }
    public void RefreshLookupTextMode1D() {
        if (Mode == 1) {
            Text = Monster.GetOrCreateRecord(Value).Label;
        }
    }
    /// <summary>
    /// Mode 1 gives the record label and Mode 5 the table entry.
    /// </summary>
    public void SetValueLabelMode5WhenMode1(short value, short maximum, short clampedValue) {
        Value = value;
        Maximum = maximum;
        ClampedValue = clampedValue;
        if (ClampedValue > Maximum) {
            ClampedValue = Maximum;
        }
        if (Mode == 1) {
            Text = Monster.GetOrCreateRecord(value).Label;
            return;
        }
        if (Mode == 5) {
            Text = Labels[value];
        }
    }
    public void RefreshLookupTextMode1E() {
        if (Mode == 1) {
            Text = Monster.GetOrCreateRecord(Value).Label;
        }
    }
    /// <summary>
    /// Mode 0 gives the record label and Mode 5 the table entry.
    /// </summary>
    public void SetValueLabelMode5WhenMode0(short value, short maximum, short clampedValue) {
        Value = value;
        Maximum = maximum;
        ClampedValue = clampedValue;
        if (ClampedValue > Maximum) {
            ClampedValue = Maximum;
        }
        if (Mode == 0) {
            Text = Monster.GetOrCreateRecord(value).Label;
            return;
        }
        if (Mode == 5) {
            Text = Labels[value];
        }
    }
    public void RefreshLookupTextMode1F() {
        if (Mode == 1) {
            Text = Monster.GetOrCreateRecord(Value).Label;
        }
    }
    public void RefreshLookupTextMode1G() {
        if (Mode == 1) {
            Text = Monster.GetOrCreateRecord(Value).Label;
        }
    }
    public void RefreshLookupTextMode0A() {
        if (Mode == 0) {
            Text = Monster.GetOrCreateRecord(Value).Label;
        }
    }
    /// <summary>
    /// Mode 0 gives the record label and Mode 6 the table entry.
    /// </summary>
    public void SetValueLabelMode6WhenMode0(short value, short maximum, short clampedValue) {
        Value = value;
        Maximum = maximum;
        ClampedValue = clampedValue;
        if (ClampedValue > Maximum) {
            ClampedValue = Maximum;
        }
        if (Mode == 0) {
            Text = Monster.GetOrCreateRecord(value).Label;
            return;
        }
        if (Mode == 6) {
            Text = Labels[value];
        }
    }
    public void SetValueLabelMode3WhenMode0C(short value, short maximum, short clampedValue) {
        Value = value;
        Maximum = maximum;
        ClampedValue = clampedValue;
        if (ClampedValue > Maximum) {
            ClampedValue = Maximum;
        }
        if (Mode == 0) {
            Text = Monster.GetOrCreateRecord(value).Label;
            return;
        }
        if (Mode == 3) {
            Text = Labels[value];
        }
    }
    /// <summary>
    /// Mode 1 gives the record label and Mode 8 the table entry.
    /// </summary>
    public void SetValueLabelMode8WhenMode1(short value, short maximum, short clampedValue) {
        Value = value;
        Maximum = maximum;
        ClampedValue = clampedValue;
        if (ClampedValue > Maximum) {
            ClampedValue = Maximum;
        }
        if (Mode == 1) {
            Text = Monster.GetOrCreateRecord(value).Label;
            return;
        }
        if (Mode == 8) {
            Text = Labels[value];
        }
    }
    public void RefreshLookupTextMode1H() {
        if (Mode == 1) {
            Text = Monster.GetOrCreateRecord(Value).Label;
        }
    }
    public void SetValueLabelMode6WhenMode0B(short value, short maximum, short clampedValue) {
        Value = value;
        Maximum = maximum;
        ClampedValue = clampedValue;
        if (ClampedValue > Maximum) {
            ClampedValue = Maximum;
        }
        if (Mode == 0) {
            Text = Monster.GetOrCreateRecord(value).Label;
            return;
        }
        if (Mode == 6) {
            Text = Labels[value];
        }
    }
    public void RefreshLookupTextMode0B() {
        if (Mode == 0) {
            Text = Monster.GetOrCreateRecord(Value).Label;
        }
    }
    public void RefreshLookupTextMode1I() {
        if (Mode == 1) {
            Text = Monster.GetOrCreateRecord(Value).Label;
        }
    }
    public void RefreshLookupTextMode0C() {
        if (Mode == 0) {
            Text = Monster.GetOrCreateRecord(Value).Label;
        }
    }
    /// <summary>
    /// Same tests as SetValueLabelMode0WhenMode1: the record for Mode 1 and the table for Mode 0.
    /// </summary>
    public void SetValueLabelMode0WhenMode1B(short value, short maximum, short clampedValue) {
        Value = value;
        Maximum = maximum;
        ClampedValue = clampedValue;
        if (ClampedValue > Maximum) {
            ClampedValue = Maximum;
        }
        if (Mode == 1) {
            Text = Monster.GetOrCreateRecord(value).Label;
            return;
        }
        if (Mode == 0) {
            Text = Labels[value];
        }
    }
    public void SetValueLabelMode4WhenMode0B(short value, short maximum, short clampedValue) {
        Value = value;
        Maximum = maximum;
        ClampedValue = clampedValue;
        if (ClampedValue > Maximum) {
            ClampedValue = Maximum;
        }
        if (Mode == 0) {
            Text = Monster.GetOrCreateRecord(value).Label;
            return;
        }
        if (Mode == 4) {
            Text = Labels[value];
        }
    }
    public void RefreshLookupTextMode1J() {
        if (Mode == 1) {
            Text = Monster.GetOrCreateRecord(Value).Label;
        }
    }
    /// <summary>
    /// Mode 1 gives the record label and Mode 3 the table entry.
    /// </summary>
    public void SetValueLabelMode3WhenMode1(short value, short maximum, short clampedValue) {
        Value = value;
        Maximum = maximum;
        ClampedValue = clampedValue;
        if (ClampedValue > Maximum) {
            ClampedValue = Maximum;
        }
        if (Mode == 1) {
            Text = Monster.GetOrCreateRecord(value).Label;
            return;
        }
        if (Mode == 3) {
            Text = Labels[value];
        }
    }
    public void RefreshLookupTextMode1K() {
        if (Mode == 1) {
            Text = Monster.GetOrCreateRecord(Value).Label;
        }
    }
    /// <summary>
    /// Mode 1 gives the record label and Mode 6 the table entry.
    /// </summary>
    public void SetValueLabelMode6WhenMode1(short value, short maximum, short clampedValue) {
        Value = value;
        Maximum = maximum;
        ClampedValue = clampedValue;
        if (ClampedValue > Maximum) {
            ClampedValue = Maximum;
        }
        if (Mode == 1) {
            Text = Monster.GetOrCreateRecord(value).Label;
            return;
        }
        if (Mode == 6) {
            Text = Labels[value];
        }
    }
    /// <summary>
    /// Mode 1 gives the record label and Mode 2 the table entry.
    /// </summary>
    public void SetValueLabelMode2WhenMode1(short value, short maximum, short clampedValue) {
        Value = value;
        Maximum = maximum;
        ClampedValue = clampedValue;
        if (ClampedValue > Maximum) {
            ClampedValue = Maximum;
        }
        if (Mode == 1) {
            Text = Monster.GetOrCreateRecord(value).Label;
            return;
        }
        if (Mode == 2) {
            Text = Labels[value];
        }
    }
    /// <summary>
    /// Mode 0 gives the record label and Mode 7 the table entry.
    /// </summary>
    public void SetValueLabelMode7WhenMode0B(short value, short maximum, short clampedValue) {
        Value = value;
        Maximum = maximum;
        ClampedValue = clampedValue;
        if (ClampedValue > Maximum) {
            ClampedValue = Maximum;
        }
        if (Mode == 0) {
            Text = Monster.GetOrCreateRecord(value).Label;
            return;
        }
        if (Mode == 7) {
            Text = Labels[value];
        }
    }
    /// <summary>
    /// Gives the same result as RefreshLookupTextMode0 on the same state.
    /// </summary>
    public void RefreshLookupTextMode0D() {
        if (Mode == 0) {
            Text = Monster.GetOrCreateRecord(Value).Label;
        }
    }
    /// <summary>
    /// Starts empty, so a display whose mode matches no branch never produces text unless a caller
    /// assigns it.
    /// </summary>
    public string Text = "";
    /// <summary>
    /// Only the mode is set here; Value, Maximum and ClampedValue default to 0. A refresh before
    /// any SetValueLabel call therefore looks up key 0.
    /// </summary>
    public ValueDisplay(sbyte mode) {
        Mode = mode;
    }
    public void RefreshLookupTextMode0E() {
        if (Mode == 0) {
            Text = Monster.GetOrCreateRecord(Value).Label;
        }
    }
    public void RefreshLookupTextMode1L() {
        if (Mode == 1) {
            Text = Monster.GetOrCreateRecord(Value).Label;
        }
    }
    /// <summary>
    /// Same tests as SetValueLabelMode6WhenMode0: Mode 0 for the record and Mode 6 for the table.
    /// </summary>
    public void SetValueLabelMode6WhenMode0C(short value, short maximum, short clampedValue) {
        Value = value;
        Maximum = maximum;
        ClampedValue = clampedValue;
        if (ClampedValue > Maximum) {
            ClampedValue = Maximum;
        }
        if (Mode == 0) {
            Text = Monster.GetOrCreateRecord(value).Label;
            return;
        }
        if (Mode == 6) {
            Text = Labels[value];
        }
    }
    /// <summary>
    /// Record lookup from the stored Value, and only when Mode is 1.
    /// </summary>
    public void RefreshLookupTextMode1M() {
        if (Mode == 1) {
            Text = Monster.GetOrCreateRecord(Value).Label;
        }
    }
    /// <summary>
    /// Same tests as SetValueLabelMode8WhenMode1: Mode 1 for the record and Mode 8 for the table.
    /// </summary>
    public void SetValueLabelMode8WhenMode1B(short value, short maximum, short clampedValue) {
        Value = value;
        Maximum = maximum;
        ClampedValue = clampedValue;
        if (ClampedValue > Maximum) {
            ClampedValue = Maximum;
        }
        if (Mode == 1) {
            Text = Monster.GetOrCreateRecord(value).Label;
            return;
        }
        if (Mode == 8) {
            Text = Labels[value];
        }
    }
    /// <summary>
    /// Same tests as SetValueLabelMode2WhenMode1: Mode 1 for the record and Mode 2 for the table.
    /// </summary>
    public void SetValueLabelMode2WhenMode1B(short value, short maximum, short clampedValue) {
        Value = value;
        Maximum = maximum;
        ClampedValue = clampedValue;
        if (ClampedValue > Maximum) {
            ClampedValue = Maximum;
        }
        if (Mode == 1) {
            Text = Monster.GetOrCreateRecord(value).Label;
            return;
        }
        if (Mode == 2) {
            Text = Labels[value];
        }
    }
    /// <summary>
    /// Record lookup from the stored Value, and only when Mode is 0.
    /// </summary>
    public void RefreshLookupTextMode0F() {
        if (Mode == 0) {
            Text = Monster.GetOrCreateRecord(Value).Label;
        }
    }
    public void RefreshLookupTextMode0G() {
        if (Mode == 0) {
            Text = Monster.GetOrCreateRecord(Value).Label;
        }
    }
    /// <summary>
    /// Record lookup from the stored Value, and only when Mode is 1.
    /// </summary>
    public void RefreshLookupTextMode1N() {
        if (Mode == 1) {
            Text = Monster.GetOrCreateRecord(Value).Label;
        }
    }
    public void RefreshLookupTextMode0H() {
        if (Mode == 0) {
            Text = Monster.GetOrCreateRecord(Value).Label;
        }
    }
    /// <summary>
    /// Like the other Mode 1 refreshes, it ignores Maximum and ClampedValue.
    /// </summary>
    public void RefreshLookupTextMode1O() {
        if (Mode == 1) {
            Text = Monster.GetOrCreateRecord(Value).Label;
        }
    }
}
