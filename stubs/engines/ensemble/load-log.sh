#!/bin/sh
# Stand-in for an InterSystems Ensemble engine whose production passed an HL7 log from one item to another: adds (or
# replaces) the two items of the production and the interface between them in ensemble.Ensemble_Data, as the Almevan
# Ensemble connector reads them (Settings: tokens separated by char 1, each setting's value two tokens after its
# name, with the names of EnsemblePropertyType: Port, IPAddress, FilePath, FtpServer, FtpPort...), and inserts each
# message of the log in EnsLib_HL7.Message with its Ens.MessageHeader (source and target item, TimeCreated = the
# message's MSH-7). The server is the one of schema.sql, reached with the mariadb client's own settings (option files,
# MYSQL_HOST, MYSQL_TCP_PORT, MYSQL_PWD) and the user MYSQL_USER (default: the login name).
#
# usage: load-log.sh <log file> <production> <source item> <source settings> <target item> <target settings>
#        settings: Name=value pairs separated by commas, e.g. Port=6661 or IPAddress=10.0.0.5,Port=6662
set -e

if [ $# -ne 6 ]; then
    echo "usage: $0 <log file> <production> <source item> <source settings> <target item> <target settings>" >&2
    exit 2
fi

LOG=$1
PRODUCTION=$2
SOURCE=$3
SOURCE_SETTINGS=$4
TARGET=$5
TARGET_SETTINGS=$6

# Name=value,Name=value as Ensemble's settings list: <1>Name<1>Adapter<1>value for each setting.
settings()
{
    printf '%s' "$1" | awk -v RS=',' -F '=' 'NF >= 2 { printf "CONCAT(CHAR(1), %c%s%c, CHAR(1), %cAdapter%c, CHAR(1), %c%s%c), ", 39, $1, 39, 39, 39, 39, $2, 39 }'
}

{
    cat <<SQL
SET SESSION sql_mode = CONCAT(@@sql_mode, ',NO_BACKSLASH_ESCAPES');
REPLACE INTO ensemble.Ensemble_Data (ID, Source, Target, Name, FullName, Settings, Production)
VALUES ('$PRODUCTION||$SOURCE', '', '', '$SOURCE', '', CONCAT($(settings "$SOURCE_SETTINGS")''), '$PRODUCTION'),
       ('$PRODUCTION||$TARGET', '', '', '$TARGET', '', CONCAT($(settings "$TARGET_SETTINGS")''), '$PRODUCTION'),
       ('$PRODUCTION||$SOURCE||$TARGET', '$SOURCE', '$TARGET', '', '$PRODUCTION.$SOURCE.$TARGET', NULL, '$PRODUCTION');
SQL
    # Segments end with CR or LF; a message starts at each MSH segment. Each message becomes one quoted string
    # (CR kept, backslashes plain).
    tr -d '\013\034' < "$LOG" | tr '\n' '\r' | awk -v RS='\r' -v q="'" -v source="$SOURCE" -v target="$TARGET" '
        function flush()
        {
            if (message != "")
            {
                gsub(q, q q, message)
                printf "INSERT INTO EnsLib_HL7.Message (RawContent) VALUES (%s%s%s);\n", q, message, q
                printf "INSERT INTO Ens.MessageHeader (MessageBodyId, TimeCreated, SourceConfigName, TargetConfigName) VALUES (LAST_INSERT_ID(), %s, %s%s%s, %s%s%s);\n", created, q, source, q, q, target, q
            }
            message = ""
        }
        /^MSH/ {
            flush()
            split($0, fields, substr($0, 4, 1))
            created = "NOW()"
            if (match(fields[7], /^[0-9]+/) && RLENGTH >= 4)
            {
                d = substr(substr(fields[7], 1, RLENGTH) substr("20000101000000", RLENGTH + 1), 1, 14)
                created = sprintf("%s%s-%s-%s %s:%s:%s%s", q, substr(d, 1, 4), substr(d, 5, 2), substr(d, 7, 2), substr(d, 9, 2), substr(d, 11, 2), substr(d, 13, 2), q)
            }
        }
        /^MSH/ || (message != "" && length($0) > 0) { message = (message == "" ? $0 : message "\r" $0) }
        END { flush() }
    '
} | mariadb --user="${MYSQL_USER:-$(id -un)}" --batch
