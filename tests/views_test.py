#!/usr/bin/env python3
"""Checks, on the source, what a window needs to open and to compute its registers. WPF cannot run here."""
import glob, os, re, sys

ROOT = os.path.normpath(os.path.join(os.path.dirname(__file__), '..'))
# a value set in the view, and the events its change raises
CHANGES = {'IsChecked': ('Checked', 'Unchecked'), 'SelectedIndex': ('SelectionChanged',), 'Text': ('TextChanged',)}
results = []


def views_wire_no_handler_of_a_value_they_set():
    """WPF connects a view's handler before it sets the element's values, so the handler runs inside
    InitializeComponent, while the window's control arrays are still null (RX3901 Testmode, issue 9)."""
    bad = []
    for path in glob.glob(os.path.join(ROOT, 'src', '**', '*.xaml'), recursive=True):
        for tag in re.findall(r'<\w+\b[^>]*>', open(path, encoding='utf-8-sig').read()):
            attrs = dict(re.findall(r'([\w:.]+)\s*=\s*"([^"]*)"', tag))
            bad += ['%s: %s' % (os.path.relpath(path, ROOT), tag) for value, events in CHANGES.items()
                    if value in attrs and any(e in attrs for e in events)]
    return bad


def rx3701b_qtune_offset_follows_the_table():
    """ISEL_QT_Select reads QTune from the filter table, then Qtune_Offset adds its correction to it (issue 10)."""
    text = open(os.path.join(ROOT, 'src', '______', 'norvatec', 'RX3701B_Function.xaml.cs'), encoding='utf-8').read()
    body = text[text.index('void ISEL_QT_Select('):]
    match = body[:body.index('break;')]
    read, offset = match.find('QTune[index] = Int32.Parse('), match.find('Qtune_Offset(index, contentTxt[col - 1]);')
    return [] if 0 <= read < offset else ['Qtune_Offset is not applied after the table row is read']


def rx3901_load_ini_raises_testmode_last():
    """Load_INI: a switch's Click rebinds the channel controls to the switch (ControlsBinding), so the Testmode Click,
    which binds them to Testmode, comes last, or a configuration with Testmode off leaves them enabled."""
    text = open(os.path.join(ROOT, 'src', 'RX3901_Function.xaml.cs'), encoding='utf-8').read()
    raised = re.findall(r'(\w+)\.RaiseEvent\(ev\)', text[text.index('void Load_INI('):])
    return [] if raised and raised[-1] == 'Testmode1' else ['Load_INI raises %s after Testmode1' % raised]


for test in (views_wire_no_handler_of_a_value_they_set, rx3701b_qtune_offset_follows_the_table,
             rx3901_load_ini_raises_testmode_last):
    faults = test()
    results.append(not faults)
    for f in faults:
        print('FAIL', test.__name__, f)
print('views: %d passed, %d failed' % (results.count(True), results.count(False)))
sys.exit(0 if all(results) else 1)
