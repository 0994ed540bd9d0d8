public partial class BlockTransform : ColorUtil
{
}
