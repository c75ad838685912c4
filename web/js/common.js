// Client-side helpers that the pages' code and markup call.

// Modal dialogs: browsers without showModalDialog get a plain window instead. The script that opened it goes on at
// once with no answer. Once the window is closed with an answer (its window.returnValue), the event handler or
// function that started the script is run again, with its this and arguments, and this time the dialog call returns
// that answer at once, as showModalDialog did; unless something of the script waits for the window itself
// (afterDialogRun, Pick).
if (!window.showModalDialog) {
  window.showModalDialog = function dialog(url, args, features) {
    if (window.__replay) { var v = window.__replay.value; window.__replay = null; return v; }
    var f = String(features || '').replace(/dialog(Width|Height|Left|Top)\s*:\s*(\d+)(px)?/gi,
      function (m, k, v) { return { Width: 'width', Height: 'height', Left: 'left', Top: 'top' }[k] + '=' + v; }).replace(/;/g, ',');
    var w = window.__lastDialog = window.open(url, '_blank', f), again = window.__runAgain = runAgain(dialog.caller);
    window.__dialogReturn = undefined;
    setTimeout(function () {
      if (window.__lastDialog === w && again) afterDialogRun(again);
    }, 0);
  };
}
// The handler or function that started the script calling the dialog, as a function that runs it again and has the
// dialog call answer v (null: the dialog was cancelled, nothing is run again). A submit button whose click opened the
// dialog posts its form only then, as after a modal dialog, if the script let it.
function runAgain(start) {
  var n = 0, ev = window.event, args;
  try { while (start && start.caller && n++ < 30) start = start.caller; args = [].slice.call(start.arguments); } catch (e) { return null; }
  var self = ev && ev.currentTarget || window, posts = false;
  var button = ev && ev.type == 'click' && self.form && /^(submit|image)$/.test(self.type);
  if (button) document.addEventListener('click', function held(e) {
    document.removeEventListener('click', held);
    if (e == ev) { posts = !e.defaultPrevented; e.preventDefault(); }
  });
  return function (v) {
    if (v != null) {
      window.__replay = { value: v };
      posts = start.apply(self, args) !== false;
      window.__replay = null;
    }
    if (button && posts) self.form.requestSubmit(self);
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
  afterDialogRun(function (value) {
    var f = field && (document.getElementById(field) || document.getElementsByName(field)[0]);
    if (f) { f.value = value == null ? '1' : value; document.forms[0].submit(); }
  }, result);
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
if (typeof ChkCZDate == 'undefined') {
  window.ChkCZDate = function (box) {
    if (Trim(box.value) != '' && !Cal_datevalid(box.value)) { alert('日期格式：yyyy-mm-dd'); box.focus(); }
  };
}

// Runs fn(value) once the dialog just opened is closed: value is what the dialog page put in
// window.returnValue (for a real modal dialog, pass its result as the second argument).
function afterDialogRun(fn, result) {
  var w = window.__lastDialog;
  if (!w) { fn(result); return; }
  window.__lastDialog = null;
  window.__dialogReturn = undefined;
  var last;
  var t = setInterval(function () {
    try { if (w.returnValue != null) last = w.returnValue; } catch (e) { }
    if (w.closed) { clearInterval(t); fn(window.__dialogReturn !== undefined ? window.__dialogReturn : last); }
  }, 300);
}
// A dialog page opened as a plain window hands its window.returnValue to the page that opened it.
// (A value a script written ahead of this file set is handed on too.)
if (window.opener) {
  try {
    var early = window.returnValue;
    Object.defineProperty(window, 'returnValue', { configurable: true,
      get: function () { return window.__returnValue; },
      set: function (v) { window.__returnValue = v; try { window.opener.__dialogReturn = v; } catch (e) { } } });
    if (early !== undefined) window.returnValue = early;
  } catch (e) { }
}
// The DatePicker checks its box with Cal_datevalid(box, min, max) and shows dates as yyyy/m/d.
function Cal_datevalid(s) {
  if (s && s.value !== undefined) s = s.value;
  return /^\d{4}[-\/]\d{1,2}[-\/]\d{1,2}$/.test(Trim(s));
}

// Numeric grid boxes (onblur="check(this)"): an entry that is not a number becomes 0.
function check(box) {
  var v = Trim(box.value);
  if (v == '' || isNaN(Number(v))) box.value = '0';
}
// Links that open a page in a dialog (Openmform(url, width, height)).
function Openmform(url, w, h) { return fnOpenModWinSize(url, '', w || 800, h || 500); }
// The sum of the boxes whose ids a page lists ('id1,id2,'), for its footer totals.
function SumBoxes(ids) {
  var s = 0, a = String(ids || '').split(',');
  for (var i = 0; i < a.length; i++) { var e = document.getElementById(a[i]); if (e) s += Number(e.value) || 0; }
  return s;
}
// A picker dialog: fn gets its answer (window.returnValue) once it is closed, unless it was cancelled.
function Pick(url, fn) {
  var r = fnOpenModWinM(url, '');
  afterDialogRun(function (v) { if (v != null && v !== '') fn(String(v)); }, r);
}

// While a dialog opened through the plain-window fallback above is open, the page's own form.submit() waits
// for it to close, as the script after showModalDialog waited for the modal dialog (the list that posts back
// after its editor is then read again with the editor's changes). Before that submit, window.onDialogClosed
// (if the page set one) gets the dialog's window.returnValue.
(function () {
  if (!window.HTMLFormElement) return;
  var submit = HTMLFormElement.prototype.submit;
  HTMLFormElement.prototype.submit = function () {
    var f = this, w = window.__lastDialog, again = window.__runAgain;
    if (!w || w.closed) { submit.call(f); return; }
    window.__lastDialog = null;
    window.__dialogPending = true;
    var t = setInterval(function () {
      if (!w.closed) return;
      clearInterval(t);
      var v = w.returnValue !== undefined ? w.returnValue : window.__dialogReturn;
      if (window.onDialogClosed) { try { window.onDialogClosed(v); } catch (e) { } }
      // a script that posts after reading the dialog's answer is run again with it, and posts then itself
      if (v != null && again) again(v); else submit.call(f);
    }, 200);
  };
})();

// An editor opened through the fallback that saved: the list that opened it, if it is not already waiting to
// post back (above), is read again.
function fnRefreshOpener() {
  try { if (window.opener && !window.opener.closed && !window.opener.__dialogPending) window.opener.location.href = window.opener.location.href; } catch (e) { }
}

// Print pages (BillPrint): IE's print preview and page setup; the browser's print dialog stands for both.
function printview() { window.print(); }
function printsetup() { window.print(); }
