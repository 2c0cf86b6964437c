// AdvWebGrid client script, shared by every grid on the page. Each grid writes its own
// <id>Obj (AdvWebGrid.PreRender.cs); the functions here get that object and find the grid's elements
// by the ids the server writes: <id>Cellr<r>c<c> (cell), <id>R<r>C<c> (cell value or control),
// <id>Row<r>, <id>Node<r> (detail row), L<id>C<c> and HE<id>C<c> (floating editor of a column).
// Postbacks made here carry rclk<row> (row click), cclk<col>,<row> (button, image or check box
// click), cmov<from>,<to> (column moved), and prev/next (paging by keyboard).
var SEbtn = false;

// The control in cell r,c: the element <id>R<r>C<c>, or the input, select, textarea or image in it.
function Ctl(obj, r, c) {
  var el = document.getElementById(obj.id + 'R' + r + 'C' + c), t = ['input', 'select', 'textarea', 'img'], i;
  if (!el || /^(INPUT|SELECT|TEXTAREA|IMG)$/.test(el.tagName)) return el;
  for (i = 0; i < t.length; i++) if (el.getElementsByTagName(t[i]).length) return el.getElementsByTagName(t[i])[0];
  return el;
}

// The value of a cell as it is posted: a check box gives the column's (Dyn)CheckTrue or CheckFalse.
function CellText(obj, el, c) {
  if (el.type == 'checkbox' && obj.ColType[c] == 'DynCheckBox') return el.checked ? obj.DynCheckTrue[c] : obj.DynCheckFalse[c];
  if (el.type == 'checkbox') return el.checked ? obj.ColCheckTrue[c] : obj.ColCheckFalse[c];
  if (/^(INPUT|SELECT|TEXTAREA)$/.test(el.tagName)) return el.value;
  return el.textContent;
}

function SetField(obj, name, v) {
  var el = document.getElementById(obj.id + name);
  if (el) el.value = v;
}

function RowSelected(obj, r) {
  for (var c = 0; c < obj.ColCount; c++) {
    if (obj.ColType[c] != 'Checkbox' && obj.ColType[c] != 'ImageCheckBox') continue;
    var el = Ctl(obj, r, c);
    if (el) return el.tagName == 'IMG' ? el.getAttribute('src') == obj.ImgCheckBoxChecked : el.checked;
  }
  return false;
}

function SetCheck(obj, r, c, on) {
  var el = Ctl(obj, r, c);
  if (!el) return;
  if (el.tagName != 'IMG') el.checked = on;
  else { el.src = on ? obj.ImgCheckBoxChecked : obj.ImgCheckBox; el.title = on ? obj.ImgCheckBoxCheckedHint : obj.ImgCheckBoxHint; }
}

// Fills the hidden fields that LoadPostData reads.
function UpdatePostData(obj) {
  var r, c, i, el, v, s = '', bits = '', dbits = '', dyn = '', chk = false;
  if (obj.IsEditing()) {
    // HT: one value per column with an editor, for the row edited on the server.
    for (c = 0; c < obj.ColCount; c++) {
      if (obj.ColEditor[c] == 'None') continue;
      el = Ctl(obj, obj.GetEditRow(), c);
      v = el ? CellText(obj, el, c) : '';
      // Date and time editors have one input per part, <id>R<r>C<c>_<i>, joined with '~'.
      for (i = 0; el = document.getElementById(obj.id + 'R' + obj.GetEditRow() + 'C' + c + '_' + i); i++) v += (i ? '~' : '') + el.value;
      s += v + '|';
    }
    SetField(obj, 'HT', s);
  }
  for (c = 0; c < obj.ColCount; c++) if (obj.ColType[c] == 'Checkbox' || obj.ColType[c] == 'ImageCheckBox') chk = true;
  // CB: selected rows, open detail rows, then the values of the Dyn cells.
  for (r = obj.StartRow; r <= obj.EndRow; r++) {
    if (chk) bits += RowSelected(obj, r) ? '1' : '0';
    el = document.getElementById(obj.id + 'Node' + r);
    if (el) dbits += el.style.display == 'none' ? '0' : '1';
    for (c = 0; c < obj.ColCount; c++) {
      if (obj.ColType[c].indexOf('Dyn') != 0 || !(el = Ctl(obj, r, c))) continue;
      dyn += 'R' + r + 'C' + c + '^' + CellText(obj, el, c) + '|';
    }
  }
  SetField(obj, 'CB', bits + '|' + dbits + '|' + dyn);
  el = document.getElementById('RowCountSelect' + obj.id);
  if (obj.RCSelect && el) SetField(obj, 'RC', parseInt(el.value));
  SetField(obj, 'SR', obj.ActiveRow);
  el = document.getElementById(obj.id + 'div1');
  if (el) SetField(obj, 'ST', el.scrollTop + '|' + el.scrollLeft);
}

function Post(obj, arg, c) {
  if (c != null && obj.ColClickConfirm[c] != '' && !confirm(obj.ColClickConfirm[c])) return;
  UpdatePostData(obj);
  __doPostBack(obj.uniqueid, arg);
}

// Colours row r: bands, then active, edit, selected and hovered row colours on top.
function RowPaint(obj, r) {
  var tr = document.getElementById(obj.id + 'Row' + r), bg = '', fg = '', c, td;
  if (!tr) return;
  if (obj.BandsActive) bg = obj.RowColor[r - obj.StartRow];
  if (r == obj.ActiveRow) { bg = obj.ActiveRowColor || bg; fg = obj.ActiveRowFontColor; }
  if (r == obj.EditRow) { bg = obj.EditRowColor || bg; fg = obj.EditRowFontColor || fg; }
  if (RowSelected(obj, r)) { bg = obj.SelectColor || bg; fg = obj.SelectFontColor || fg; }
  if (r == obj.hoverrow) { bg = obj.HoverColor || bg; fg = obj.HoverFontColor || fg; }
  tr.removeAttribute('bgcolor');
  tr.style.backgroundColor = bg;
  for (c = 0; c < obj.ColCount; c++)
    if (td = document.getElementById(obj.id + 'Cellr' + r + 'c' + c)) td.style.color = fg || obj.ColTextColor[c];
}

function SelectCell(obj, r, c) {
  var old = obj.ActiveRow * 1, td = document.getElementById(obj.id + 'Cellr' + obj.selrow + 'c' + obj.selcol);
  if (td && obj.showselect) td.style.outline = '';
  obj.ActiveRow = r; obj.selrow = r; obj.selcol = c;
  RowPaint(obj, old);
  RowPaint(obj, r);
  td = document.getElementById(obj.id + 'Cellr' + r + 'c' + c);
  if (td && obj.showselect) td.style.outline = '1px dotted';
  SetField(obj, 'SR', r);
}

// Keys go to the hidden input <id>hi, which calls tablekey.
function GridFocus(obj) {
  var hi = document.getElementById(obj.id + 'hi');
  if (!obj.kbenabled || !hi) return;
  hi.style.visibility = 'visible'; hi.style.opacity = 0;
  hi.focus({ preventScroll: true });
}

// Shows the column's hidden editor over cell r,c, with the cell's value.
function ShowEditor(obj, r, c) {
  var ed = document.getElementById('L' + obj.id + 'C' + c), box = document.getElementById('HE' + obj.id + 'C' + c) || ed;
  var td = document.getElementById(obj.id + 'Cellr' + r + 'c' + c), cell = Ctl(obj, r, c), rc, v, el;
  if (!ed || !td) return false;
  if (obj.EditCol != -1) HideEditor(obj, obj.EditCol);
  rc = td.getBoundingClientRect();
  box.style.position = 'absolute'; box.style.zIndex = 1000;
  box.style.left = (rc.left + window.pageXOffset) + 'px'; box.style.top = (rc.top + window.pageYOffset) + 'px';
  box.style.width = rc.width + 'px';
  box.style.display = ''; box.style.visibility = 'visible';
  v = cell ? CellText(obj, cell, c) : '';
  if (!/^(INPUT|SELECT|TEXTAREA)$/.test(ed.tagName)) {
    el = document.getElementById(obj.id + 'popupeditcellC' + c);
    if (el) el.textContent = v;
    ed = document.getElementById('taL' + obj.id + 'C' + c) || ed.getElementsByTagName('input')[0];
  }
  if (ed.type == 'checkbox') ed.checked = v == obj.ColCheckTrue[c];
  else ed.value = v;
  obj.origval = v; obj.EditCol = c; obj.seledit = ed.id;
  ed.focus();
  return true;
}

function HideEditor(obj, c) {
  var box = document.getElementById('HE' + obj.id + 'C' + c) || document.getElementById('L' + obj.id + 'C' + c);
  obj.EditCol = '-1';
  if (box) { box.style.display = 'none'; box.style.visibility = 'hidden'; }
}

// Click on the data table: check boxes, nodes, buttons and images of the cells, row selection,
// the editor when MouseSelect is Edit, and the row click postback.
function CellClick(e, obj) {
  var t = e.target, m, r, c, ty, s, re = new RegExp('^' + obj.id.replace(/\$/g, '\\$') + 'Cellr(\\d+)c(\\d+)$');
  for (m = null; t && !m; t = t.parentNode) m = re.exec(t.id || '');
  if (!m) return;
  r = m[1] * 1; c = m[2] * 1; ty = obj.ColType[c]; t = e.target;
  s = Ctl(obj, r, c) ? CellText(obj, Ctl(obj, r, c), c) : '';
  SelectCell(obj, r, c);
  if (ty == 'Node' && t.tagName == 'IMG') {
    m = document.getElementById(obj.id + 'Node' + r);
    NodeShow(obj, r, m && m.style.display == 'none');
    obj.clientNodeClick(t, r, c, s);
    UpdatePostData(obj);
    return;
  }
  if ((ty == 'Checkbox' || ty == 'ImageCheckBox') && /^(INPUT|IMG)$/.test(t.tagName)) {
    if (t.tagName == 'IMG') SetCheck(obj, r, c, t.getAttribute('src') != obj.ImgCheckBoxChecked);
    RowPaint(obj, r);
    UpdatePostData(obj);
    if (obj.CheckClick) Post(obj, 'cclk' + c + ',' + r, c);
    return;
  }
  if (ty == 'DynCheckBox' && t.tagName == 'INPUT') {
    if (obj.HasDynFunc) { obj.DynCheckClick(t, r, c, t.checked); obj.DoCalc(obj); }
    return;
  }
  if ((ty == 'Button' || ty == 'DataButton') && /^(INPUT|BUTTON|IMG)$/.test(t.tagName)) {
    obj.clientBtnClick(t, r, c, s);
    if (obj.BtnClick) Post(obj, 'cclk' + c + ',' + r, c);
    return;
  }
  if (/Image$/.test(ty) && t.tagName == 'IMG') {
    if (ty != 'PopupImage') ImageClick(obj, t, r, c, obj.ColClickConfirm[c]);
    return;
  }
  if (/^(INPUT|SELECT|TEXTAREA|A)$/.test(t.tagName)) return;
  obj.clientCellClick(r, c, s);
  // A Popup cell shows or hides its text; a PopupEdit cell of the edited row opens its editor.
  if (m = document.getElementById(obj.id + 'popupR' + r + 'C' + c)) m.style.visibility = m.style.visibility == 'visible' ? 'hidden' : 'visible';
  if (r == obj.EditRow && (m = document.getElementById(obj.id + 'popupeditR' + r + 'C' + c))) { m.style.visibility = 'visible'; return; }
  if (obj.MouseSelect == 'Edit' && r != obj.EditRow && obj.ColEditor[c] != 'None' && ty.indexOf('Dyn') != 0 && ShowEditor(obj, r, c)) return;
  if (obj.RowClick) Post(obj, 'rclk' + r, c);
  else GridFocus(obj);
}

// Called through <id>ImageClick(img,r,c,confirm) and for clicks on image cells.
function ImageClick(obj, img, r, c, s) {
  if (s != '' && !confirm(s)) return;
  obj.clientImgClick(img, r, c, img.getAttribute('src'));
  if (obj.ImgClick) { UpdatePostData(obj); __doPostBack(obj.uniqueid, 'cclk' + c + ',' + r); }
}

function movein(e, obj) {
  var t = e.target, re = new RegExp('^' + obj.id.replace(/\$/g, '\\$') + 'Row(\\d+)$'), m = null, old = obj.hoverrow;
  for (; t && !m; t = t.parentNode) m = re.exec(t.id || '');
  obj.hoverrow = m ? m[1] * 1 : -1;
  if (old != obj.hoverrow) { RowPaint(obj, old); RowPaint(obj, obj.hoverrow); }
}

function moveout(e, obj) {
  var old = obj.hoverrow;
  obj.hoverrow = -1;
  RowPaint(obj, old);
}

// Keyboard navigation on the grid: arrows move the active cell, PageUp/PageDown change the
// page, Enter edits the cell or clicks the row.
function tablekey(obj, e) {
  var t = e.target, k = e.keyCode, r = obj.ActiveRow * 1, c = obj.selcol < 0 ? 0 : obj.selcol;
  if (!obj.kbenabled || t.id != obj.id + 'hi' && /^(INPUT|SELECT|TEXTAREA)$/.test(t.tagName)) return true;
  obj.clientGridKeyDown(t, r, c, e);
  if (r < obj.StartRow || r > obj.EndRow) r = obj.StartRow - (k == 40 ? 1 : 0);
  if (k == 33 || k == 34) { Post(obj, k == 33 ? 'prev' : 'next'); return false; }
  if (k == 38 && r > obj.StartRow) r--;
  else if (k == 40 && r < obj.EndRow) r++;
  else if (k == 37 && c > 0) c--;
  else if (k == 39 && c < obj.ColCount - 1) c++;
  else if (k == 13) {
    if (obj.MouseSelect == 'Edit' && obj.ColEditor[c] != 'None' && ShowEditor(obj, r, c)) return false;
    if (obj.RowClick) Post(obj, 'rclk' + r, c);
    return false;
  }
  else if (k < 37 || k > 40) return true;
  SelectCell(obj, r, c);
  return false;
}

// Enter in the hidden input must not submit the form.
function GetEnter(e) {
  return (e.keyCode || e.which) != 13;
}

// Keys in a floating editor: Enter, Tab and up/down commit and move, Escape cancels.
function DirKeyDown(obj, e, el, c, r) {
  var k = e.keyCode, n;
  r = obj.selrow;
  if (k == 27) { CancelDirEdit(obj, el, c, r); GridFocus(obj); return false; }
  if (!(k == 13 && el.tagName != 'TEXTAREA' || k == 9 || (k == 38 || k == 40) && el.tagName == 'INPUT')) return true;
  UpdDirEdit(obj, el, c, r);
  if (k == 38 && r > obj.StartRow) r--;
  else if (k == 40 && r < obj.EndRow) r++;
  else if (k == 9 || k == 13 && obj.advanceonreturn) {
    for (n = c + (e.shiftKey ? -1 : 1); n >= 0 && n < obj.ColCount; n += e.shiftKey ? -1 : 1)
      if (obj.ColEditor[n] != 'None' && obj.ColVisible[n]) break;
    if (n < 0 || n >= obj.ColCount) { GridFocus(obj); return false; }
    c = n;
  }
  else { GridFocus(obj); return false; }
  SelectCell(obj, r, c);
  ShowEditor(obj, r, c);
  return false;
}

// Commits the floating editor of column c: writes the cell, adds it to DE, runs EditDone and DoCalc.
// Focus moving inside the editor (to the date picker's button) does not commit.
function UpdDirEdit(obj, el, c, r) {
  var v, cell, ev = window.event, box = document.getElementById('HE' + obj.id + 'C' + c);
  if (obj.EditCol !== c || ev && ev.type == 'blur' && box && box.contains(ev.relatedTarget)) return;
  r = obj.selrow;
  if (obj.ColEditor[c] == 'PopupEdit') el = document.getElementById('taL' + obj.id + 'C' + c);
  else if (el.type == 'button') el = document.getElementById(obj.seledit);
  v = CellText(obj, el, c);
  HideEditor(obj, c);
  if (v == obj.origval) return;
  cell = document.getElementById(obj.id + 'R' + r + 'C' + c);
  if (cell) cell.textContent = v;
  document.getElementById(obj.id + 'DE').value += 'R' + r + 'C' + c + '^' + v + '|';
  obj.clientEditDone(el, r, c, v);
  if (obj.HasDynFunc) obj.DoCalc(obj);
}

function CancelDirEdit(obj, el, c, r) {
  HideEditor(obj, c);
}

// kind: 0 any, 1 integer, 2 float, 3 upper case, 5 lower case, 6 hex, 7 unsigned float, 8 unsigned integer.
function KeyPress(el, kind, e, minus, dp, prec) {
  var at = el.selectionStart, v = el.value.substring(0, at) + el.value.substring(el.selectionEnd), k = e.which || e.keyCode, ch = String.fromCharCode(k), p = v.indexOf(dp);
  if (k < 32) return true;
  switch (kind * 1) {
    case 1: return /[0-9]/.test(ch) || ch == minus && at == 0 && v.indexOf(minus) < 0;
    case 8: return /[0-9]/.test(ch);
    case 6: return /[0-9a-fA-F]/.test(ch);
    case 2: case 7:
      if (ch == dp) return p < 0;
      if (ch == minus) return kind == 2 && at == 0 && v.indexOf(minus) < 0;
      return /[0-9]/.test(ch) && !(prec > 0 && p >= 0 && at > p && v.length - p > prec);
    case 3: case 5:
      ch = kind == 3 ? ch.toUpperCase() : ch.toLowerCase();
      el.value = v.substring(0, at) + ch + v.substring(at);
      el.selectionStart = el.selectionEnd = at + 1;
      return false;
  }
  return true;
}

// The numeric editors' key up: Enter is handled on key down by DirKeyDown.
function KeyUp(el, e) {
  return true;
}

function KeyReturn(el, e) {
  return e.keyCode != 13;
}

function ComboChange(sel, r, c, s, obj, isEditor) {
  if (s != '' && !confirm(s)) { sel.value = obj.origval; return; }
  if (isEditor) r = obj.selrow;
  obj.clientComboChange(sel, r, c, sel.value);
  if (isEditor) UpdDirEdit(obj, sel, c, r);
  else {
    if (obj.HasDynFunc) { obj.DynComboChange(sel, r, c, sel.value); obj.DoCalc(obj); }
    UpdatePostData(obj);
  }
}

// Spin editor: the buttons step the value of the editor; a button press does not commit it.
function ClickProc(id, dir) {
  var el = document.getElementById(id), v = parseInt(el.value, 10) || 0;
  el.value = dir == 1 ? v + 1 : v - 1;
}

function SESFocus(id) {
  SEbtn = false;
  document.getElementById(id).focus();
}

function SEMD() {
  SEbtn = true;
}

function SEFocus() {
  SEbtn = false;
}

function SEUpdateVal(obj, el, c, r) {
  if (!SEbtn) UpdDirEdit(obj, el, c, r);
}

// Shows the spin buttons meant for this browser: the IE pair where document.all is true; elsewhere
// the pair that steps on click, whose click returns false so the button does not submit the form.
function showBtnSingleLine(obj) {
  var n = ['upbtnIEr', 'dnbtnIEr', 'upbtnNSr', 'dnbtnNSr'], i, j, el;
  for (i = 0; i < 4; i++)
    for (el = document.querySelectorAll('[id="' + obj.id + n[i] + '"]'), j = 0; j < el.length; j++) el[j].style.display = (i < 2) == !!document.all ? 'inline' : 'none';
}

function GridFormatNum(v, prec) {
  v = 1 * v;
  if (isNaN(v)) v = 0;
  return v.toFixed(prec * 1);
}

// Footer values of column c over the rows of the page. The E forms read the cell's control.
function ColumnVal(obj, r, c, e) {
  var el = e ? Ctl(obj, r, c) : document.getElementById(obj.id + 'R' + r + 'C' + c), v;
  if (!el) return 0;
  v = 1 * String(e ? CellText(obj, el, c) : el.innerHTML).replace(',', '.');
  return isNaN(v) ? 0 : v;
}

function ColumnCalc(c, obj, e, f) {
  var t = null, r, v;
  for (r = obj.StartRow; r <= obj.EndRow; r++) {
    v = ColumnVal(obj, r, c, e);
    t = t == null ? v : f(t, v);
  }
  return t == null ? 0 : t;
}

function ColumnSum(c, obj) { return ColumnCalc(c, obj, false, function (a, b) { return a + b; }); }
function ColumnSumE(c, obj) { return ColumnCalc(c, obj, true, function (a, b) { return a + b; }); }
function ColumnAvg(c, obj) { return ColumnSum(c, obj) / Math.max(1, obj.EndRow - obj.StartRow + 1); }
function ColumnAvgE(c, obj) { return ColumnSumE(c, obj) / Math.max(1, obj.EndRow - obj.StartRow + 1); }
function ColumnMax(c, obj) { return ColumnCalc(c, obj, false, Math.max); }
function ColumnMaxE(c, obj) { return ColumnCalc(c, obj, true, Math.max); }
function ColumnMin(c, obj) { return ColumnCalc(c, obj, false, Math.min); }
function ColumnMinE(c, obj) { return ColumnCalc(c, obj, true, Math.min); }

// Scrolling the data keeps the row header, header and footer in step and records the offsets.
function SyncScroll(div, rh, hdr, ftr, id) {
  var el;
  if (rh && (el = document.getElementById(id + 'div2'))) el.scrollTop = div.scrollTop;
  if (hdr && (el = document.getElementById(id + 'div3'))) el.scrollLeft = div.scrollLeft;
  if (ftr && (el = document.getElementById(id + 'div4'))) el.scrollLeft = div.scrollLeft;
  if (el = document.getElementById(id + 'ST')) el.value = div.scrollTop + '|' + div.scrollLeft;
}

// Drags header cell th (<id>hcell<i>) with <id>_shadow; <id>mcol1/2 mark where it drops.
function colMove(obj, th, e) {
  var from = th.id.substring((obj.id + 'hcell').length) * 1, to = from, rc = th.getBoundingClientRect();
  var sh = document.getElementById(obj.id + '_shadow'), m1 = document.getElementById(obj.id + 'mcol1'), m2 = document.getElementById(obj.id + 'mcol2');
  var dx = e.clientX - rc.left;
  sh.style.width = rc.width + 'px'; sh.style.height = rc.height + 'px';
  sh.style.top = (rc.top + window.pageYOffset) + 'px';
  function move(ev) {
    var i, h, b;
    sh.style.left = (ev.clientX - dx + window.pageXOffset) + 'px';
    sh.style.display = ''; sh.style.visibility = 'visible';
    ev.preventDefault();
    for (i = 0; i < obj.ColCount; i++) {
      if (!(h = document.getElementById(obj.id + 'hcell' + i))) continue;
      b = h.getBoundingClientRect();
      if (ev.clientX < b.left || ev.clientX >= b.right) continue;
      to = i;
      m1.style.left = m2.style.left = (b.left + window.pageXOffset - 6) + 'px';
      m1.style.top = (b.top + window.pageYOffset - 14) + 'px';
      m2.style.top = (b.bottom + window.pageYOffset) + 'px';
      m1.style.display = m2.style.display = to != from ? '' : 'none';
    }
  }
  function up() {
    document.removeEventListener('mousemove', move);
    document.removeEventListener('mouseup', up);
    sh.style.display = m1.style.display = m2.style.display = 'none';
    if (to != from) Post(obj, 'cmov' + from + ',' + to);
  }
  document.addEventListener('mousemove', move);
  document.addEventListener('mouseup', up);
  return false;
}

// Opens or closes the detail row <id>Node<r> and sets the row's node image.
function NodeShow(obj, r, open) {
  var tr = document.getElementById(obj.id + 'Node' + r), c, im;
  if (tr) tr.style.display = open ? '' : 'none';
  for (c = 0; c < obj.ColCount; c++)
    if (obj.ColType[c] == 'Node' && (im = Ctl(obj, r, c)) && im.tagName == 'IMG') {
      im.src = open ? obj.NodeOpen : obj.NodeClose;
      im.title = open ? obj.NodeCloseHint : obj.NodeOpenHint;
    }
}

function openallnodes(img, obj) {
  var r;
  if (obj.nodesopen == null) obj.nodesopen = obj.DetailRowShow == 'AllOpen';
  obj.nodesopen = !obj.nodesopen;
  img.src = obj.nodesopen ? obj.NodeOpen : obj.NodeClose;
  img.title = obj.nodesopen ? obj.NodeCloseHint : obj.NodeOpenHint;
  for (r = obj.StartRow; r <= obj.EndRow; r++) NodeShow(obj, r, obj.nodesopen);
  UpdatePostData(obj);
}

function toHand(el) {
  el.style.cursor = 'pointer';
}

// The header check box checks or clears column col in every row of the page.
function headerchk(col, obj) {
  var on = document.getElementById(obj.id + 'TopCheck').checked, r;
  for (r = obj.StartRow; r <= obj.EndRow; r++) { SetCheck(obj, r, col, on); RowPaint(obj, r); }
  UpdatePostData(obj);
}

// Popup image cells grow to the popup size under the mouse.
function ImgPopup(img, w, h, big) {
  img.width = w;
  img.height = h;
}

// OK or Cancel of the popup editor of the row edited on the server.
function PopupEditClose(div, act, c, obj) {
  div.style.visibility = 'hidden';
  if (act == 'ok') UpdatePostData(obj);
}
