// Stand-in for ComponentOne C1.Win.C1FlexGrid (namespace placeholders).
namespace C1.Win.C1FlexGrid { internal class _NsC1 { } }
namespace C1.Win.C1FlexGrid.Util { internal class _NsC1U { } }
