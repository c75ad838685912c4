// Client-side helpers that the pages' code and markup call.

// Modal dialogs: browsers without showModalDialog get a plain window instead.
if (!window.showModalDialog) {
  window.showModalDialog = function (url, args, features) {
    var f = String(features || '').replace(/dialog(Width|Height|Left|Top)\s*:\s*(\d+)(px)?/gi,
      function (m, k, v) { return { Width: 'width', Height: 'height', Left: 'left', Top: 'top' }[k] + '=' + v; }).replace(/;/g, ',');
    window.__lastDialog = window.open(url, '_blank', f);
  };
}
function fnOpenModWinSize(url, name, w, h) {
  return window.showModalDialog(url, name, 'dialogWidth:' + w + 'px;dialogHeight:' + h + 'px;status:no;help:no;scroll:yes');
}
function fnOpenModWin(url, name) { return fnOpenModWinSize(url, name, 600, 420); }
function fnOpenModWinM(url, name) { return fnOpenModWinSize(url, name, 760, 540); }
function fnOpenModWinM1(url, name) { return fnOpenModWinSize(url, name, 820, 600); }
function fnOpenModWinL1(url, name) { return fnOpenModWinSize(url, name, 960, 660); }
function fnOpenModWinNew(url, name, w, h) { return fnOpenModWinSize(url, name, w, h); }

// Grid rows: a click marks the row; a double click opens its editor, and when the editor is closed
// the hidden field named by the caller is set and the form posted, so the list is read again.
var focusRow = null;
function OnGridFoucsClick(row) {
  if (focusRow) focusRow.style.backgroundColor = focusRow.oldColor || '';
  row.oldColor = row.style.backgroundColor;
  row.style.backgroundColor = '#c8dcf0';
  focusRow = row;
}
function OnGridFoucsDbClick(row, url, w, h, field) {
  OnGridFoucsClick(row);
  var r = fnOpenModWinSize(url, '', w || 800, h || 560);
  afterDialog(r, field);
}
function OnSeeDbClick(row, url, w, h, field) { OnGridFoucsDbClick(row, url, w, h, field); }
function afterDialog(result, field) {
  var done = function (value) {
    var f = field && (document.getElementById(field) || document.getElementsByName(field)[0]);
    if (f) { f.value = value == null ? '1' : value; document.forms[0].submit(); }
  };
  var w = window.__lastDialog;
  if (!w) { done(result); return; }
  window.__lastDialog = null;
  var t = setInterval(function () { if (w.closed) { clearInterval(t); done('1'); } }, 300);
}

// modalWin.htm?page=<url>: the page to show in the dialog.
function openDialogPage() {
  var i = location.search.indexOf('page=');
  if (i >= 0) location.replace(location.search.substring(i + 5));
}

// Dates typed as yyyy-mm-dd (kCalendar and DatePicker boxes).
function Trim(s) { return String(s).replace(/^\s+|\s+$/g, ''); }
function Cal_dropdown(box) {
  var v = prompt('日期（yyyy-mm-dd）', box.value);
  if (v != null) box.value = Trim(v);
}
function Cal_datevalid(s) { return /^\d{4}-\d{1,2}-\d{1,2}$/.test(Trim(s)); }
if (typeof ChkCZDate == 'undefined') {
  window.ChkCZDate = function (box) {
    if (Trim(box.value) != '' && !Cal_datevalid(box.value)) { alert('日期格式：yyyy-mm-dd'); box.focus(); }
  };
}

// Print pages (BillPrint): IE's print preview and page setup; the browser's print dialog stands for both.
function printview() { window.print(); }
function printsetup() { window.print(); }
