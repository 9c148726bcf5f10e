#!/usr/bin/env python3
"""Checks, on the source, what a window needs to open and to compute its registers. WPF cannot run here."""
import glob, os, re, sys

ROOT = os.path.normpath(os.path.join(os.path.dirname(__file__), '..'))
# a value set in the view, and the events its change raises
CHANGES = {'IsChecked': ('Checked', 'Unchecked'), 'SelectedIndex': ('SelectionChanged',), 'Text': ('TextChanged',)}
SOURCES = {path: open(path, encoding='utf-8-sig').read()
           for path in glob.glob(os.path.join(ROOT, 'src', '**', '*.cs'), recursive=True)}
results = []


def code(cls):
    """All the pieces of a partial class, in one text."""
    return '\n'.join(t for t in SOURCES.values() if re.search(r'partial class %s\b' % cls, t))


def methods(text, returns='void'):
    """(name, body) of each method in the text."""
    for m in re.finditer(r'\b%s\s+(\w+)\s*\([^)]*\)\s*\{' % returns, text):
        end, depth = m.end(), 1
        while depth:
            depth += {'{': 1, '}': -1}.get(text[end], 0)
            end += 1
        yield m.group(1), text[m.end():end]


def body(cls, name):
    return next(b for n, b in methods(code(cls)) if n == name)


def views_wire_no_handler_of_a_value_they_set():
    """WPF connects a view's handler before it sets the element's values, so the handler runs inside
    InitializeComponent, while the window's control arrays are still null (RX3901 Testmode)."""
    bad = []
    for path in glob.glob(os.path.join(ROOT, 'src', '**', '*.xaml'), recursive=True):
        for tag in re.findall(r'<\w+\b[^>]*>', open(path, encoding='utf-8-sig').read()):
            attrs = dict(re.findall(r'([\w:.]+)\s*=\s*"([^"]*)"', tag))
            bad += ['%s: %s' % (os.path.relpath(path, ROOT), tag) for value, events in CHANGES.items()
                    if value in attrs and any(e in attrs for e in events)]
    return bad


def rx3701b_qtune_offset_follows_the_table():
    """ISEL_QT_Select reads QTune from the filter table, then Qtune_Offset adds its correction to it,
    one correction for each RF gain range."""
    match = body('RX3701B_Function', 'ISEL_QT_Select')
    match = match[:match.index('break;')]
    read, offset = match.find('QTune[index] = Int32.Parse('), match.find('Qtune_Offset(index, contentTxt[col - 1]);')
    bad = [] if 0 <= read < offset else ['Qtune_Offset is not applied after the table row is read']
    both = re.findall(r'QTune\[index\] \+= -?\d+;\s*\}\s*if \(RFGain\[index\]\.SelectedIndex >= \d\)\s*\{\s*'
                      r'QTune\[index\] \+= -?\d+;\s*\}\s*else\s*\{\s*QTune\[index\] \+= -?[1-9]',
                      body('RX3701B_Function', 'Qtune_Offset'))
    return bad + ['a low RF gain also gets the middle correction: %s' % b.split()[-1] for b in both]


def rx3901_load_ini_raises_testmode_last():
    """Load_INI: a switch's Click rebinds the channel controls to the switch (ControlsBinding), so the Testmode Click,
    which binds them to Testmode, comes last, or a configuration with Testmode off leaves them enabled."""
    raised = re.findall(r'(\w+)\.RaiseEvent\(ev\)', body('RX3901_Function', 'Load_INI'))
    return [] if raised and raised[-1] == 'Testmode1' else ['Load_INI raises %s after Testmode1' % raised]


def load_ini_raises_click_with_routed_event_args():
    """MouseButtonEventArgs cannot invoke a Click handler (InvalidCastException): the configuration is not loaded."""
    return ['%s: %s' % (os.path.relpath(p, ROOT), m) for p, t in SOURCES.items()
            for m in re.findall(r'MouseButtonEventArgs (\w+) = new MouseButtonEventArgs\(', t)]


def read_timeouts_are_not_stored_as_register_data():
    """In a register read, only the echo bytes may turn a timeout into the error byte E0, which then fails the
    echo check; a data byte that times out is read again, not stored."""
    bad = []
    for path, text in SOURCES.items():
        for name, b in methods(text):
            marks = re.findall(r'catch\s*\{[^{}]*(?:0x[eE]0|= 224|\\xE0|"E0")', b)
            if 'DealBackR' in b and len(marks) > 1:
                bad.append('%s %s' % (os.path.basename(path), name))
    return bad


def lo_boxes_may_be_empty():
    """A user can leave an LO box empty (its TextChanged skips ""), then change the crystal: a count that parses the
    box must check it first. RX1922 refills an empty box when it loses the focus."""
    bad = []
    for path, text in SOURCES.items():
        if 'LostFocus += LO_LostFocus' in text:
            continue
        for name, b in methods(text):
            for p in re.finditer(r'[dD]ouble\.Parse\(\(?((?:LO\w*|RX_LO|TX_LO|BD_LO_Text)(?:\[\w+\])?)\.Text', b):
                if not re.search(r'\.Text\s*[!=]=\s*""|\btry\b|TryParse', b[:p.start()]):
                    bad.append('%s %s %s' % (os.path.basename(path), name, p.group(1)))
    return bad


def rx3705b_80mhz_sample_clock_keeps_register_13():
    """At the default sample clock (80 MHz), register 13 is stored and register 15 is read before it is changed."""
    b = body('RX3705B_Function', 'Reg13to15_Count')
    b = b[b.index('"80"'):b.index('else')]
    before, after = b.split('index = 15;')
    return [] if 'RegsList[index].Text = RegCount(reg);' in before and 'HexToBin' in after else [b]


def bandwidth_cases_match_the_bandwidths():
    """ISEL_QT_Select switches on (int)(bandwidth * 10): each bandwidth the window offers has its case."""
    bad = []
    for cls in ('RX3701_Function', 'RX3706_Function'):
        values = re.search(r'double\[\] BandWidth_Value = (?:new double\[\] )?\{([^}]*)\}', code(cls)).group(1)
        wanted = {int(round(float(v) * 10)) for v in values.split(',')}
        cases = {int(c) for c in re.findall(r'case (\d+)\s*:', body(cls, 'ISEL_QT_Select'))}
        bad += ['%s: no case for %s' % (cls, sorted(wanted - cases))] if wanted - cases else []
    return bad


def tx_power_fields_read_their_own_columns():
    """Each field of the TX power register comes from its own column of the TX power table."""
    bad = []
    for cls in ('RX3705_Function', 'RX3705B_Function'):
        for name, b in methods(code(cls)):
            columns = re.findall(r'TX_Power_dataTable\[TX_Power_bw1\.SelectedIndex, (\d)\]', b)
            if len(columns) != len(set(columns)):
                bad.append('%s.%s reads columns %s' % (cls, name, columns))
    return bad


def rx3701_sample_clock_switch_has_its_own_bit():
    """Reg2_Count writes the sample clock switch and the receiver flag to two bits, not both to bit 7."""
    starts = re.findall(r'NewRegCode\((\d+),', body('RX3701_Function', 'Reg2_Count'))
    return [] if len(starts) == len(set(starts)) else ['register 2 bits written twice: %s' % starts]


def rx3603_clicks_leave_the_switches_as_set():
    """Each switch and Testmode click runs ControlsBinding, which must not uncheck the sample clock switch
    whose register bit the click has just set."""
    return re.findall(r'\w+(?:\[\d\])?\.IsChecked = \w+;', body('RX3603_Function', 'ControlsBinding'))


def denominator_search_stops_before_a_zero_denominator():
    """DenominatorOffset_Count: a zero denominator makes every fraction whole and so ends a search that found none;
    the search stops before it and, having found none, uses no offset. RX3902B's search, one channel's ratio at a
    time (DenominatorOffset[index]), always finds a denominator for ordinary LO values and is not checked."""
    bad = []
    for path, text in SOURCES.items():
        for name, b in methods(text, 'int'):
            if name != 'DenominatorOffset_Count' or 'DenominatorOffset[' in b:
                continue
            start = re.search(r'\((0x\w+|\d+) - DenominatorOffset\)', b).group(1)
            bound = re.search(r'while \(DenominatorOffset < (\w+)\)', b)
            if not bound or bound.group(1) != start or 'DenominatorOffset = 0;' not in b[bound.end():]:
                bad.append(os.path.basename(path))
    return bad


def rx3705b_manual_tx_lo_ranges_leave_no_gap():
    """Reg52_Count: each range of the manual TX LO starts where the one before it ends."""
    b = body('RX3705B_Function', 'Reg52_Count')
    ends = re.findall(r'lo <= (\d+)', b)
    starts = re.findall(r'lo > (\d+)', b)
    return ['%s to %s' % gap for gap in zip(ends, starts) if gap[0] != gap[1]]


def crystal_changes_recompute_the_registers():
    """A window whose registers read the reference clock (Crystal_Value) recomputes them when it changes."""
    return [c for c in sorted(set(re.findall(r'partial class (\w+)', '\n'.join(SOURCES.values()))))
            if 'Crystal_Value[' in code(c)
            and not re.search(r'Crystal\w*(?:\[\w+\])?\.(?:SelectionChanged|DropDownClosed) \+=', code(c))]


for test in (views_wire_no_handler_of_a_value_they_set, rx3701b_qtune_offset_follows_the_table,
             rx3901_load_ini_raises_testmode_last, load_ini_raises_click_with_routed_event_args,
             read_timeouts_are_not_stored_as_register_data, lo_boxes_may_be_empty,
             rx3705b_80mhz_sample_clock_keeps_register_13, bandwidth_cases_match_the_bandwidths,
             tx_power_fields_read_their_own_columns, rx3701_sample_clock_switch_has_its_own_bit,
             rx3603_clicks_leave_the_switches_as_set, denominator_search_stops_before_a_zero_denominator,
             rx3705b_manual_tx_lo_ranges_leave_no_gap, crystal_changes_recompute_the_registers):
    faults = test()
    results.append(not faults)
    for f in faults:
        print('FAIL', test.__name__, f)
print('views: %d passed, %d failed' % (results.count(True), results.count(False)))
sys.exit(0 if all(results) else 1)
