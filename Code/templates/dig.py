# Makes a meeting template .dig in the container File > Save writes (MainForm.SaveDig): a line with the
# file count, a line "index,name,size" per file, then the files' bytes. The files are root.db (schema
# root.sql) and <name>.db (schema DataTemplete.sql), <name> being the .dig's name. The rows script runs
# on <name>.db with root.db attached as "root"; readfile(path) gives a file's bytes.
# Usage: python3 dig.py DataTemplete.sql root.sql rows.sql out.dig
import os
import sqlite3
import sys

meeting_schema, root_schema, rows, out = sys.argv[1:]
root_db = os.path.join(os.path.dirname(out), 'root.db')
meeting_db = os.path.splitext(out)[0] + '.db'


def text(path):
    with open(path, encoding='utf-8') as f:
        return f.read()


def data(path):
    with open(path, 'rb') as f:
        return f.read()


for path in (root_db, meeting_db):
    if os.path.exists(path):
        os.remove(path)
db = sqlite3.connect(root_db)
db.executescript(text(root_schema))
db.close()
db = sqlite3.connect(meeting_db)
db.create_function('readfile', 1, data)
db.executescript(text(meeting_schema))
db.execute('ATTACH ? AS root', (root_db,))
db.executescript(text(rows))
db.close()

files = [root_db, meeting_db]
with open(out, 'wb') as f:
    f.write(b'%d\n' % len(files))
    for i, path in enumerate(files):
        f.write(('%d,%s,%d\n' % (i, os.path.basename(path), os.path.getsize(path))).encode())
    for path in files:
        f.write(data(path))
