var asi_ctl = {};

function asi_Create(text, glyph, font, bg, bgto, bgdir, hot, hotto, hotdir, hotborder, down, downto, downdir, downborder,
  align, width, height, cid, number, bw, bs, bc, imgpos, valign, uid, ctlid, showbutton, allowdrag, hint, defglyph)
{
  function grad(from, to, dir) {
    if (to == '') return from;
    return 'linear-gradient(' + (dir == '1' ? 'to right' : 'to bottom') + ',' + from + ',' + to + ')';
  }
  asi_ctl[ctlid] = { cid: cid, dg: defglyph,
    bt: [grad(bg, bgto, bgdir), bw + ' ' + bs + ' ' + bc],
    bo: [grad(hot, hotto, hotdir), bw + ' solid ' + hotborder],
    bd: [grad(down, downto, downdir), bw + ' solid ' + downborder] };
  var g = '<span id="' + ctlid + 'glyph" style="display:inline-block;vertical-align:middle">' + glyph + '</span>';
  var t = '<span id="' + ctlid + 'text">' + (text != '' ? '&nbsp;' + text + '&nbsp;' : '') + '</span>';
  var cap = g + t;
  if (imgpos == 'AfterText') cap = t + g;
  if (imgpos == 'AboveText') cap = g + '<br>' + t;
  if (imgpos == 'BelowText') cap = t + '<br>' + g;
  var h = "asi_me(event,'" + uid + "','";
  var r = "',this,'','" + ctlid + "')";
  document.write('<table id="' + ctlid + 'btn" cellspacing="0" cellpadding="0" title="' + hint + '"' +
    ' style="cursor:pointer;width:' + width + 'px;height:' + height + 'px;' + font + 'background:' + asi_ctl[ctlid].bt[0] + ';border:' + asi_ctl[ctlid].bt[1] + '"' +
    ' onmouseover="' + h + 'bo' + r + '" onmouseout="' + h + 'bt' + r + '" onmousedown="' + h + 'bd' + r + '" onmouseup="' + h + 'bo' + r + '"' +
    ' onclick="asi_popup(event,\'' + uid + '\',\'buttonclick\',' + allowdrag + ',\'' + ctlid + '\')">' +
    '<tr><td style="padding:0 4px;text-align:' + align + ';vertical-align:' + valign + '">' + cap + '</td>' +
    (showbutton ? '<td style="width:15px;text-align:center">&#9660;</td>' : '') + '</tr></table>');
}

function asi_me(e, uid, action, el, color, ctlid)
{
  if (action == 'or')
    el.style.background = color;
  else if (action == 'ot')
    el.style.background = (el.id == ctlid + document.getElementById(ctlid + 'SI').value) ? color : '';
  else
  {
    el.style.background = asi_ctl[ctlid][action][0];
    el.style.border = asi_ctl[ctlid][action][1];
  }
}

function asi_popup(e, uid, action, allowdrag, ctlid, el, selcolor, text, color, showcolor, showitem, showtext, grad, type, image, idx, itemtext, value)
{
  var pop = document.getElementById(ctlid + 'popup');
  var torn = allowdrag && document.getElementById(ctlid + 'dragdiv2').style.display != 'none';
  if (action == 'buttonclick' && pop.style.display == 'none')
  {
    if (!torn)
    {
      var r = document.getElementById(ctlid + 'btn').getBoundingClientRect();
      pop.style.left = (r.left + window.pageXOffset) + 'px';
      pop.style.top = (r.bottom + window.pageYOffset) + 'px';
    }
    pop.style.display = '';
    ASIshowWindowedObjects(false, pop);
    return;
  }
  if (action == 'itemclick')
  {
    var si = document.getElementById(ctlid + 'SI');
    var old = document.getElementById(ctlid + si.value);
    el.style.border = (old && old.style.border != '') ? old.style.border : '1px solid black';
    if (old)
    {
      old.style.background = '';
      old.style.border = '';
    }
    el.style.background = selcolor;
    si.value = idx;
    document.getElementById(ctlid + 'CV').value = value;
    document.getElementById(ctlid + 'CT').value = itemtext;
    if (showtext)
      document.getElementById(ctlid + 'text').innerHTML = '&nbsp;' + text + '&nbsp;';
    if (showcolor && type == 'Color')
      document.getElementById(ctlid + 'glyph').innerHTML = '<div class="' + ctlid + 'color" style="background:' + color + ';border:1px solid gray;"></div>';
    else if (showitem && type != 'Color' && image != '')
      document.getElementById(ctlid + 'glyph').innerHTML = '<img src="' + image + '" align="absmiddle">';
    else
      document.getElementById(ctlid + 'glyph').innerHTML = asi_ctl[ctlid].dg;
    if (asi_ctl[ctlid].cid != '')
      setTimeout(function () { __doPostBack(asi_ctl[ctlid].cid, 'btnclick'); }, 0);
    if (torn)
      return;
  }
  pop.style.display = 'none';
  if (allowdrag)
  {
    document.getElementById(ctlid + 'dragdiv1').style.display = '';
    document.getElementById(ctlid + 'dragdiv2').style.display = 'none';
    document.getElementById(ctlid + 'SST').value = '';
    document.getElementById(ctlid + 'SSL').value = '';
  }
  ASIshowWindowedObjects(true, pop);
}

function ASIStartDrag(ctlid, e)
{
  var pop = document.getElementById(ctlid + 'popup');
  var dx = e.pageX - pop.offsetLeft, dy = e.pageY - pop.offsetTop;
  document.getElementById(ctlid + 'dragdiv1').style.display = 'none';
  document.getElementById(ctlid + 'dragdiv2').style.display = '';
  document.onmousemove = function (ev) {
    pop.style.left = (ev.pageX - dx) + 'px';
    pop.style.top = (ev.pageY - dy) + 'px';
    document.getElementById(ctlid + 'SST').value = pop.style.top;
    document.getElementById(ctlid + 'SSL').value = pop.style.left;
    return false;
  };
  document.onmouseup = function () {
    document.onmousemove = null;
    document.onmouseup = null;
  };
  ASI_cancelEvent(e);
}

function ASI_cancelEvent(e)
{
  e = e || window.event;
  if (e)
  {
    e.preventDefault();
    e.cancelBubble = true;
  }
  return false;
}

function ASIshowWindowedObjects(show, el)
{
  var r = el.getBoundingClientRect();
  var s = document.getElementsByTagName('select');
  for (var i = 0; i < s.length; i++)
  {
    var q = s[i].getBoundingClientRect();
    var over = q.left < r.right && q.right > r.left && q.top < r.bottom && q.bottom > r.top;
    s[i].style.visibility = (show || !over) ? '' : 'hidden';
  }
}
