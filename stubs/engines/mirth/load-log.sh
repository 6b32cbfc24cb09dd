#!/bin/sh
# Stand-in for a Mirth Connect 1.x/2.x engine that received an HL7 log: adds (or replaces) a channel in the CHANNEL
# table, an LLP Listener source and one LLP Sender destination as the Almevan Mirth connector reads them (connector
# XML with the property names of its resources: Transport, Host, Port, ResponseTimeout), and inserts each message of
# the log as a MESSAGE row of that channel (CONNECTOR_NAME 'Source', DATE_CREATED = the message's MSH-7).
# The database is the one of schema.sql, reached with psql's own settings (PGHOST, PGPORT, PGDATABASE, PGUSER,
# PGPASSWORD).
#
# usage: load-log.sh <log file> <channel id> <channel name> <listener port> <destination host> <destination port>
set -e

if [ $# -ne 6 ]; then
    echo "usage: $0 <log file> <channel id> <channel name> <listener port> <destination host> <destination port>" >&2
    exit 2
fi

LOG=$1
CHANNEL_ID=$2
CHANNEL_NAME=$3
LISTENER_PORT=$4
DESTINATION_HOST=$5
DESTINATION_PORT=$6

SOURCE="<connector><name>sourceConnector</name><properties><property name=\"Transport\">LLP Listener</property><property name=\"Host\">127.0.0.1</property><property name=\"Port\">$LISTENER_PORT</property><property name=\"ResponseTimeout\">5000</property></properties><transportName>LLP Listener</transportName><mode>SOURCE</mode><enabled>true</enabled><version>2.2.1</version></connector>"
DESTINATIONS="<list><connector><name>Destination 1</name><properties><property name=\"Transport\">LLP Sender</property><property name=\"Host\">$DESTINATION_HOST</property><property name=\"Port\">$DESTINATION_PORT</property><property name=\"ResponseTimeout\">5000</property></properties><transportName>LLP Sender</transportName><mode>DESTINATION</mode><enabled>true</enabled><version>2.2.1</version></connector></list>"
PROPERTIES="<properties><property name=\"InitialState\">Started</property><property name=\"StoreMessages\">true</property></properties>"

{
    cat <<'EOF'
DELETE FROM CHANNEL WHERE ID = :'channel_id';
INSERT INTO CHANNEL (ID, NAME, DESCRIPTION, IS_ENABLED, VERSION, REVISION, LAST_MODIFIED, SOURCE_CONNECTOR, DESTINATION_CONNECTORS, PROPERTIES)
VALUES (:'channel_id', :'channel_name', '', 1, '2.2.1', '1', LOCALTIMESTAMP(0), :'source', :'destinations', :'properties');
EOF
    # Segments end with CR or LF; a message starts at each MSH segment. Each message becomes one dollar-quoted line.
    tr -d '\013\034' < "$LOG" | tr '\n' '\r' | awk -v RS='\r' -v q="'" '
        function flush()
        {
            if (message != "")
            {
                printf "INSERT INTO MESSAGE (CHANNEL_ID, CONNECTOR_NAME, DATE_CREATED, RAW_DATA) VALUES (:%schannel_id%s, %sSource%s, %s, $hl7$%s$hl7$);\n", q, q, q, q, created, message
            }
            message = ""
        }
        /^MSH/ {
            flush()
            split($0, fields, substr($0, 4, 1))
            created = "LOCALTIMESTAMP(0)"
            if (match(fields[7], /^[0-9]+/) && RLENGTH >= 4)
            {
                d = substr(substr(fields[7], 1, RLENGTH) substr("20000101000000", RLENGTH + 1), 1, 14)
                created = sprintf("TIMESTAMP %s%s-%s-%s %s:%s:%s%s", q, substr(d, 1, 4), substr(d, 5, 2), substr(d, 7, 2), substr(d, 9, 2), substr(d, 11, 2), substr(d, 13, 2), q)
            }
        }
        /^MSH/ || (message != "" && length($0) > 0) { message = (message == "" ? $0 : message "\r" $0) }
        END { flush() }
    '
} | psql -X -q -v ON_ERROR_STOP=1 --single-transaction \
    -v channel_id="$CHANNEL_ID" -v channel_name="$CHANNEL_NAME" \
    -v source="$SOURCE" -v destinations="$DESTINATIONS" -v properties="$PROPERTIES" -f -
