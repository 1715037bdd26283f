using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Geolocation.Interfaces;
using Newtonsoft.Json;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.UiElements;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    /// <summary>
    /// The route map: the stops of the serviced trip, coloured by status, and the serviced and
    /// pending paths between them, drawn by a small script page in a hybrid web view.
    /// </summary>
    public class MapWebViewModel : MlxViewModel
    {
        private const string Page = @"<html><head><meta name='viewport' content='width=device-width'/></head>
<body style='margin:0'><svg id='map' width='100%' height='100%' viewBox='0 0 1000 1000'></svg><script>
var colors={},stops=[],paths={},strings={},view=[0,0,1,1],grid=false;
function setColors(c){colors=c;}function setData(s,p){stops=s;paths=p;}function setStrings(s){strings=s;}
function showGrid(){grid=true;draw();}
function box(list){if(!list.length)return;var a=list.map(function(s){return s.lat}),o=list.map(function(s){return s.lon});
 var la=Math.min.apply(0,a),lo=Math.min.apply(0,o);view=[la,lo,Math.max(Math.max.apply(0,a)-la,0.001),Math.max(Math.max.apply(0,o)-lo,0.001)];draw();}
function fit(){box(stops);}function focus(lat,lon){view=[lat-0.005,lon-0.005,0.01,0.01];draw();}
function xy(s){return [50+900*(s.lon-view[1])/view[3],950-900*(s.lat-view[0])/view[2]];}
function line(ids,c){var p=ids.map(function(i){return xy(stops.filter(function(s){return s.id==i})[0])}).join(' ');
 return p?'<polyline fill=none stroke-width=4 stroke='+c+' points=\''+p+'\'/>':'';}
function draw(){var h='';if(grid)for(var i=0;i<=10;i++)h+='<path stroke=#ddd d=\'M'+i*100+' 0V1000M0 '+i*100+'H1000\'/>';
 h+=line(paths.serviced||[],colors.servicedPath)+line(paths.pending||[],colors.pendingPath);
 stops.forEach(function(s){var p=xy(s),n=stops.filter(function(o){return o.lat==s.lat&&o.lon==s.lon}).length;
  h+='<circle r=18 cx='+p[0]+' cy='+p[1]+' fill='+(n>1?colors.multiple:colors[s.status])+'><title>'+s.name+' ('+(strings[s.status]||s.status)+')</title></circle>'
  +'<text x='+p[0]+' y='+(p[1]+6)+' text-anchor=middle font-size=18>'+s.seq+'</text>';});
 document.getElementById('map').innerHTML=h;}
document.onclick=function(){location.href='hybrid://mapTapped';};
</script></body></html>";

        public HybridWebView HybridWebView { get; } = new HybridWebView
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand
        };

        public IRoute Route => Resolver.Resolve<IRoute>();

        private List<Stop> Stops => Route?.ServicedTrip?.Stops?.Where(s => s.HasCoordinates).ToList() ?? new List<Stop>();

        public MapWebViewModel()
        {
            Title = "MapPage_Title";
            HybridWebView.LoadContent(Page);
        }

        public void InitColors()
        {
            Run("setColors", new Dictionary<string, string>
            {
                ["pending"] = "gray", ["enroute"] = "blue", ["arrived"] = "orange", ["completed"] = "green",
                ["skipped"] = "yellow", ["missed"] = "red", ["multiple"] = "purple",
                ["servicedPath"] = "green", ["pendingPath"] = "gray"
            });
        }

        /// <summary>
        /// Hands the stops to the page. The serviced path joins the finished stops in sequence,
        /// the pending path the selected stop and the open ones after it.
        /// </summary>
        public void InitMapAndPaths()
        {
            var stops = Stops.OrderBy(s => s.Sequence).ToList();
            var data = stops.Select(s => new { id = s.Id, seq = s.Sequence, name = s.StopName, lat = s.Latitude, lon = s.Longitude, status = StatusOf(s) });
            var paths = new
            {
                serviced = stops.Where(s => s.HasFinalStatus).Select(s => s.Id),
                pending = stops.Where(s => !s.HasFinalStatus).Select(s => s.Id)
            };
            Run("setData", data, paths);
        }

        public void BuildMapContent() => Run("draw");

        public void CenterView() => Run("fit");

        /// <summary>
        /// No map tiles are served to the app, so the base layer is a plain grid.
        /// </summary>
        public void InitTileLayer() => Run("showGrid");

        public void InitStrings()
        {
            Run("setStrings", new Dictionary<string, string>
            {
                ["pending"] = Localization.GetString("MapPage_PendingStop"),
                ["enroute"] = Localization.GetString("MapPage_EnroutedStop"),
                ["arrived"] = Localization.GetString("MapPage_ArrivedStop"),
                ["completed"] = Localization.GetString("MapPage_CompletedStop"),
                ["skipped"] = Localization.GetString("MapPage_SkippedStop"),
                ["missed"] = Localization.GetString("MapPage_MissedStop")
            });
        }

        /// <summary>
        /// Centres on the selected stop, or on the whole route when none is selected.
        /// </summary>
        public void FocusOnActualStop()
        {
            var stop = Route?.SelectedStop;
            if (stop != null && stop.HasCoordinates)
            {
                Run("focus", stop.Latitude, stop.Longitude);
            }
            else
            {
                CenterView();
            }
        }

        public void FocusDriverPosition()
        {
            var position = Resolver.Resolve<IPositionService>().GetPosition();
            if (position?.Latitude != null && position.Longitude != null)
            {
                Run("focus", position.Latitude, position.Longitude);
            }
        }

        private static string StatusOf(Stop stop)
        {
            switch (stop.Status)
            {
                case RoutingStatus.ENROUTE: return "enroute";
                case RoutingStatus.ARRIVE: return "arrived";
                case RoutingStatus.SKIP: return "skipped";
            }
            return stop.HasMissedStatus ? "missed" : stop.HasFinalStatus ? "completed" : "pending";
        }

        private void Run(string function, params object[] args)
        {
            var call = $"{function}({string.Join(",", args.Select(JsonConvert.SerializeObject))})";
            Device.BeginInvokeOnMainThread(() => HybridWebView.EvaluateJavaScriptAsync(call));
        }
    }
}
