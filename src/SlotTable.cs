/// <summary>
/// Holds a kind code, a version and an array of NumericRecord slots whose length is set by the
/// kind-taking constructor; the parameterless constructor leaves Slots null.
/// </summary>
public class SlotTable {
    public int Kind;
    public int Version;
    public NumericRecord[] Slots;
    public long SelectedIndex = -1;

    public SlotTable() {
    }

    public SlotTable(int kind) {
        this.Kind = kind;
        // Kinds 0 to 5 get lengths 5, 20, 15, 24, 2 and 2; any other kind leaves Slots null.
        if (kind == 0) {
            Slots = new NumericRecord[5];
        }
        if (kind == 2) {
            Slots = new NumericRecord[15];
        }
        if (kind == 1) {
            Slots = new NumericRecord[20];
        }
        if (kind == 4) {
            Slots = new NumericRecord[2];
        }
        if (kind == 5) {
            Slots = new NumericRecord[2];
        }
        if (kind == 3) {
            Slots = new NumericRecord[24];
        }
    }
}
