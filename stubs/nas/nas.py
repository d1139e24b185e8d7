#!/usr/bin/env python3
"""Stand-in for the NAS box of server mode (the QNAP box that holds the program's database).

The box answers the finder packet that PIN.BroadCastSend sends to UDP port 8097, and keeps its id
in /etc/config/qnapid, which the program reads through the database (LOAD DATA INFILE). The
database server itself is Debian's MariaDB, started by start-db.sh beside this file.

usage:
  nas.py [--id ID] [--bind ADDRESS] [--port PORT]
      answers the finder until stopped (default 127.0.0.1:8097): to the 16-byte finder packet it
      sends back the packet followed by the id, the format documented at the top of
      BrideVex/src/BrideVex/Forms/PIN.Server.cs.
  nas.py [--id ID] --setup ID_FILE
      writes the id file and prints the SQL that makes the box's database user: AccXess, with
      the password the program derives from the box id (PIN.VerifyUserAccess), allowed the
      database "bloodbank" and reading the id file (FILE).
  nas.py [--id ID] --password
      prints that password.
"""
import argparse, hashlib, socket, sys

BOX_ID = 'NASSTANDIN1'
FINDER_PACKET = bytes([0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x43, 0x6C, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x25, 0x04])


def db_password(box_id):
    """The database password as PIN.VerifyUserAccess derives it from the box id."""
    digest = hashlib.md5(box_id.encode('utf-8')).hexdigest().upper()
    chars = ''
    for i in range(0, 32, 2):
        value = int(digest[i:i + 2], 16)
        if value > 125:
            value = value // 2 - 2
        if value < 35:
            value += 35
        if value == 59:
            value = 60
        chars += chr(value)
    return chars.replace("'", '8').strip()


def setup_sql(box_id):
    password = db_password(box_id).replace('\\', '\\\\')
    return ("CREATE USER IF NOT EXISTS 'AccXess'@'%%' IDENTIFIED BY '%s';\n"
            "ALTER USER 'AccXess'@'%%' IDENTIFIED BY '%s';\n"
            "GRANT ALL PRIVILEGES ON `bloodbank`.* TO 'AccXess'@'%%';\n"
            "GRANT FILE ON *.* TO 'AccXess'@'%%';\n") % (password, password)


def serve(box_id, bind, port):
    finder = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    finder.bind((bind, port))
    print('NAS %s answers the finder on %s:%d' % (box_id, bind, port), flush=True)
    while True:
        packet, sender = finder.recvfrom(2048)
        if packet == FINDER_PACKET:
            finder.sendto(FINDER_PACKET + box_id.encode('utf-8'), sender)


def main():
    parser = argparse.ArgumentParser(description='NAS box stand-in (server mode)')
    parser.add_argument('--id', default=BOX_ID)
    parser.add_argument('--bind', default='127.0.0.1')
    parser.add_argument('--port', type=int, default=8097)
    parser.add_argument('--setup', metavar='ID_FILE')
    parser.add_argument('--password', action='store_true')
    args = parser.parse_args()
    if args.password:
        print(db_password(args.id))
    elif args.setup:
        with open(args.setup, 'w') as f:
            f.write(args.id + '\n')
        sys.stdout.write(setup_sql(args.id))
    else:
        serve(args.id, args.bind, args.port)


if __name__ == '__main__':
    main()
