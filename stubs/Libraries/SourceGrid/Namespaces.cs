// Stand-in for SourceGrid 4.x (SourceGrid) and DevAge (namespace placeholders).
namespace SourceGrid { internal class _Ns { } }
namespace SourceGrid.Cells { internal class _Ns { } }
namespace SourceGrid.Cells.Controllers { internal class _Ns { } }
namespace SourceGrid.Cells.Editors { internal class _Ns { } }
namespace SourceGrid.Cells.Views { internal class _Ns { } }
namespace SourceGrid.Conditions { internal class _Ns { } }
namespace SourceGrid.DataGridModel { internal class _Ns { } }
namespace SourceGrid.Extensions { internal class _Ns { } }
namespace SourceGrid.Selection { internal class _Ns { } }
namespace DevAge.ComponentModel { internal class _Ns { } }
namespace DevAge.Drawing { internal class _Ns { } }
namespace DevAge.Windows.Forms { internal class _Ns { } }
