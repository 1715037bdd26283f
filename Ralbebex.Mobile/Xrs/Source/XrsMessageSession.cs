/*
 * Holds one pending message's command name and cancellation token source; XrsService keeps these
 * in its session map.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Ralbebex.Mobile.Xrs.Source
{
  public class XrsMessageSession
  {
    public string Cmd { get; set; }
    public Task Task { get; set; }
    public CancellationTokenSource TokenSource { get; set; }
  }

}
