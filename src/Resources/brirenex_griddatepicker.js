// Date picker of AdvWebGrid's DatePicker editor and DynDatePicker cells. The button beside the
// input calls GDPOpen(input id, box id, format, separator, start day): the month is drawn into
// the box, and a click on a day writes the date into the input in the format (dmy, mdy, ymd or
// ydm) with the separator.
var GDPMonths = ['January', 'February', 'March', 'April', 'May', 'June', 'July', 'August', 'September', 'October', 'November', 'December'];
var GDPDays = ['Sun', 'Mon', 'Tue', 'Wed', 'Thu', 'Fri', 'Sat'];
var GDP = {};

// Opens the month of the input's date (or of today); a second click closes it.
function GDPOpen(id, box, fmt, sep, start) {
  var p = document.getElementById(id).value.split(/[^0-9]+/), d = new Date(p[fmt.indexOf('y')], p[fmt.indexOf('m')] - 1, p[fmt.indexOf('d')]);
  if (document.getElementById(box).innerHTML != '') { document.getElementById(box).innerHTML = ''; return; }
  if (p.length < 3 || isNaN(d)) d = new Date();
  GDP[box] = { id: id, fmt: fmt, sep: sep, start: start * 1 };
  GDPShow(box, d.getFullYear(), d.getMonth());
}

// Draws month m (0-11, may run over) of year y; the arrows draw the month before and after. Clicks
// in the month stop there, so they do not reach the grid's CellClick.
function GDPShow(box, y, m) {
  var s = GDP[box], first = new Date(y, m, 1), n, lead, i, h;
  y = first.getFullYear(); m = first.getMonth();
  n = new Date(y, m + 1, 0).getDate();
  lead = (first.getDay() - s.start + 7) % 7;
  h = '<table cellspacing="0" cellpadding="2" style="background:#ffffff;border:1px solid #808080;font-size:8pt;cursor:pointer"><tr>' +
    '<td onclick="GDPShow(\'' + box + '\',' + y + ',' + (m - 1) + ');event.stopPropagation()">&lt;</td>' +
    '<td colspan="5" align="center">' + GDPMonths[m] + ' ' + y + '</td>' +
    '<td onclick="GDPShow(\'' + box + '\',' + y + ',' + (m + 1) + ');event.stopPropagation()">&gt;</td></tr><tr>';
  for (i = 0; i < 7; i++) h += '<td>' + GDPDays[(i + s.start) % 7] + '</td>';
  h += '</tr><tr>';
  for (i = 0; i < lead; i++) h += '<td></td>';
  for (i = 1; i <= n; i++) {
    if (i > 1 && (lead + i - 1) % 7 == 0) h += '</tr><tr>';
    h += '<td align="right" onclick="GDPPick(\'' + box + '\',' + y + ',' + m + ',' + i + ');event.stopPropagation()">' + i + '</td>';
  }
  document.getElementById(box).innerHTML = h + '</tr></table>';
}

// Writes the picked day into the input, closes the month and gives the input the focus back; a
// grid cell <id>R<r>C<c> has its grid's post data filled again (an editor posts when it loses focus).
function GDPPick(box, y, m, d) {
  var s = GDP[box], el = document.getElementById(s.id), v = { d: (d < 10 ? '0' : '') + d, m: (m < 9 ? '0' : '') + (m + 1), y: y };
  var g = /^(.+)R\d+C\d+$/.exec(s.id);
  el.value = v[s.fmt.charAt(0)] + s.sep + v[s.fmt.charAt(1)] + s.sep + v[s.fmt.charAt(2)];
  document.getElementById(box).innerHTML = '';
  if (g && window[g[1] + 'Obj']) UpdatePostData(window[g[1] + 'Obj']);
  el.focus();
}
