#!/usr/bin/env python3
"""Checks the run-time data files (RegsList/, config/) against the constants of the windows that read them.
WPF cannot run here, so the files are read the way the C# readers read them."""
import glob, os, re, sys, zipfile

ROOT = os.path.normpath(os.path.join(os.path.dirname(__file__), '..'))
failures = []


def check(cond, msg):
    if not cond:
        failures.append(msg)


def source(rel):
    with open(os.path.join(ROOT, 'src', rel), encoding='utf-8') as f:
        return f.read()


def array(text, name):
    m = re.search(r'\b' + name + r'\s*=\s*(?:new\s+double\s*\[\d*\]\s*)?\{([^}]*)\}', text)
    return [float(v) for v in m.group(1).split(',')]


def regslist_files():
    """Every RegsList file a window names has NumOfRegs records of RegBytes hex digits plus a tab (RegsList_Load)."""
    named = set()
    for path in glob.glob(os.path.join(ROOT, 'src', '**', '*.cs'), recursive=True):
        text = open(path, encoding='utf-8').read()
        regs = re.search(r'\bNumOfRegs\s*=\s*(\d+)', text)
        size = re.search(r'\bRegBytes\s*=\s*(\d+)', text)
        chip = re.search(r'\bChipName\s*=\s*"(\w+)"', text)
        for m in re.finditer(r'/RegsList/(?:(\w+)_RegsList|"\s*\+\s*(?:ChipName|"(\w+)_RegsList))', text):
            name = m.group(1) or m.group(2) or chip.group(1)
            named.add(name)
            n, b = int(regs.group(1)), int(size.group(1))
            file = os.path.join(ROOT, 'RegsList', name + '_RegsList.txt')
            check(os.path.exists(file), 'missing ' + file)
            if not os.path.exists(file):
                continue
            data = open(file, 'rb').read()
            check(len(data) >= n * (b + 1), '%s: %d bytes, %d needed' % (file, len(data), n * (b + 1)))
            for i in range(n):
                record = data[i * (b + 1):(i + 1) * (b + 1)].decode('ascii', 'replace')
                check(re.fullmatch(r'[0-9A-Fa-f]{%d}\t' % b, record) is not None, '%s: record %d is %r' % (file, i, record))
    for file in glob.glob(os.path.join(ROOT, 'RegsList', '*_RegsList.txt')):
        check(os.path.basename(file)[:-len('_RegsList.txt')] in named, file + ' is read by no window')


def filter_tables():
    """ISEL_QT_Select: a low-pass line per bandwidth, in the order of the code's table (the line number is BW_Index
    in RX3700/RX3705B); band-pass lines name a centre frequency and bandwidth of the code's tables."""
    r3700, r3705 = source('norvatec/RX3700_Function.cs'), source('norvatec/RX3705B_Function.Fields.cs')
    r3701, r3702 = source('norvatec/RX3701B_Function.Fields.cs'), source('norvatec/RX3702C_Function.xaml.cs')
    # chip: (value columns after the keys, int-parsed BPF bandwidth, {channel: (CF, LPF, BPF)})
    chips = {
        'RX3700': (4, True, {c: (array(r3700, 'CenterFreq_Value'), array(r3700, 'BandWidth_Value_LPF'),
                                 array(r3700, 'BandWidth_Value_BPF')) for c in (1, 2)}),
        'RX3701B': (5, False, {c: (array(r3701, 'CenterFreq_Value'), array(r3701, 'BandWidth_Value'),
                                   array(r3701, 'BandWidth_Value')) for c in (1, 2, 3, 4)}),
        'RX3702C': (5, False, {c: (array(r3702, 'CenterFreq_Value'), array(r3702, 'BandWidth_Value_LPF'),
                                   array(r3702, 'BandWidth_Value_BPF')) for c in (1, 2, 3, 4)}),
    }
    for chip in ('RX3705', 'RX3707'):
        chips[chip] = (5, True, {1: (array(r3705, 'CenterFreq_Value'), array(r3705, 'BandWidth_Value_LPF'),
                                     array(r3705, 'BandWidth_Value_BPF')),
                                 2: (array(r3705, 'CenterFreq_RN_Value'), array(r3705, 'BandWidth_RN_Value_LPF'),
                                     array(r3705, 'BandWidth_RN_Value_BPF'))})
    for chip, (values, int_bw, channels) in chips.items():
        modes = glob.glob(os.path.join(ROOT, 'config', chip, '*', 'CH1'))
        check(len(modes) >= 2, '%s: %d filter modes' % (chip, len(modes)))
        for mode in modes:
            for ch, (cf, lpf, bpf) in channels.items():
                folder = os.path.join(os.path.dirname(mode), 'CH%d' % ch)
                for name, keys in (('低通模式.txt', 1), ('带通模式.txt', 2)):
                    file = os.path.join(folder, name)
                    lines = open(file, encoding='utf-8').read().splitlines() if os.path.exists(file) else []
                    check(lines, 'missing or empty ' + file)
                    rows = [line.split('\t') for line in lines]
                    for row in rows:
                        check(len(row) == keys + values and all(re.fullmatch(r'\d+', v) for v in row[keys:]),
                              '%s: bad line %r' % (file, row))
                    if keys == 1:
                        check([float(r[0]) for r in rows] == lpf, '%s: bandwidths are not %s' % (file, lpf))
                    for row in rows if keys == 2 else []:
                        check(float(row[0]) in cf[1:] and float(row[1]) in bpf, '%s: %r not offered' % (file, row))
                        check(not int_bw or re.fullmatch(r'\d+', row[1]), '%s: Int32.Parse fails on %r' % (file, row))


def tx_power_tables():
    """RX3705B TX_Power_DataLoad: Sheet1, rows 2..36, four numeric cells. RX3701B: the four TX power txt tables."""
    for chip in ('RX3705', 'RX3707'):
        with zipfile.ZipFile(os.path.join(ROOT, 'config', chip, 'TX输出功率设置.xlsx')) as z:
            check('name="Sheet1"' in z.read('xl/workbook.xml').decode(), chip + ': no Sheet1')
            sheet = z.read('xl/worksheets/sheet1.xml').decode()
        rows = {int(n): re.findall(r'<c [^>]*>\s*<v>([^<]*)</v>', body)
                for n, body in re.findall(r'<row r="(\d+)"[^>]*>(.*?)</row>', sheet, re.S)}
        for n in range(2, 37):
            check(len(rows.get(n, [])) == 4 and all(re.fullmatch(r'-?[\d.]+', v) for v in rows[n]),
                  '%s: row %d is %r' % (chip, n, rows.get(n)))
        check(max(rows) <= 37, '%s: rows past 37 overflow TX_Power_dataTable' % chip)
    base = os.path.join(ROOT, 'config', 'RX3701B', 'RX3701发射功率_')
    for bw408, bw163, columns, lowest in (('BW408', 'BW163', 3, 16), ('BW408_NB3Q2', 'BW163_NB3Q2', 5, 14)):
        codes = [l.split('\t') for l in open(base + bw408 + '.txt', encoding='utf-8').read().splitlines()]
        labels = open(base + bw163 + '.txt', encoding='utf-8').read().splitlines()
        check(len(codes) >= lowest and len(labels) == len(codes), '%s: %d / %d lines' % (bw408, len(codes), len(labels)))
        check(all(len(r) == columns for r in codes), bw408 + ': wrong column count')


regslist_files()
filter_tables()
tx_power_tables()
for f in failures:
    print('FAIL', f)
print('data files: %d failure(s)' % len(failures))
sys.exit(1 if failures else 0)
