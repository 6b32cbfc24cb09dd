#!/bin/sh
# Stand-in for a Mirth Connect 3.x engine that received an HL7 log: adds (or replaces) a channel in the CHANNEL table,
# with its number in D_CHANNELS and its channel XML as the Almevan Mirth 3 connector reads it (a TCP Listener source in MLLP mode and one TCP Sender
# destination in MLLP mode), makes the channel's message tables D_M<n> / D_MC<n> (n = the channel number) and inserts
# each message of the log as a received message (D_M<n>.RECEIVED_DATE = the message's MSH-7) with its raw content
# (D_MC<n>: METADATA_ID 0, CONTENT_TYPE 1).
# The database is the one of schema.sql, reached with psql's own settings (PGHOST, PGPORT, PGDATABASE, PGUSER,
# PGPASSWORD).
#
# usage: load-log.sh <log file> <channel number> <channel id> <channel name> <listener port> <destination host> <destination port>
set -e

if [ $# -ne 7 ]; then
    echo "usage: $0 <log file> <channel number> <channel id> <channel name> <listener port> <destination host> <destination port>" >&2
    exit 2
fi

LOG=$1
NUMBER=$(printf '%d' "$2")
CHANNEL_ID=$3
CHANNEL_NAME=$4
LISTENER_PORT=$5
DESTINATION_HOST=$6
DESTINATION_PORT=$7

MLLP="<transmissionModeProperties class=\"com.mirth.connect.plugins.mllpmode.MLLPModeProperties\"><pluginPointName>MLLP</pluginPointName><startOfMessageBytes>0B</startOfMessageBytes><endOfMessageBytes>1C0D</endOfMessageBytes><useMLLPv2>false</useMLLPv2><ackBytes>06</ackBytes><nackBytes>15</nackBytes><maxRetries>2</maxRetries></transmissionModeProperties>"
CHANNEL="<channel version=\"3.4.0\"><id>$CHANNEL_ID</id><nextMetaDataId>2</nextMetaDataId><name>$CHANNEL_NAME</name><description></description><enabled>true</enabled><revision>1</revision>\
<sourceConnector version=\"3.4.0\"><metaDataId>0</metaDataId><name>sourceConnector</name><properties class=\"com.mirth.connect.connectors.tcp.TcpReceiverProperties\" version=\"3.4.0\"><listenerConnectorProperties version=\"3.4.0\"><host>127.0.0.1</host><port>$LISTENER_PORT</port></listenerConnectorProperties>$MLLP<serverMode>true</serverMode><reconnectInterval>5000</reconnectInterval><receiveTimeout>0</receiveTimeout><bufferSize>65536</bufferSize><maxConnections>10</maxConnections><keepConnectionOpen>true</keepConnectionOpen><charsetEncoding>DEFAULT_ENCODING</charsetEncoding></properties><transportName>TCP Listener</transportName><mode>SOURCE</mode><enabled>true</enabled><waitForPrevious>true</waitForPrevious></sourceConnector>\
<destinationConnectors><connector version=\"3.4.0\"><metaDataId>1</metaDataId><name>Destination 1</name><properties class=\"com.mirth.connect.connectors.tcp.TcpDispatcherProperties\" version=\"3.4.0\">$MLLP<remoteAddress>$DESTINATION_HOST</remoteAddress><remotePort>$DESTINATION_PORT</remotePort><overrideLocalBinding>false</overrideLocalBinding><localAddress>0.0.0.0</localAddress><localPort>0</localPort><sendTimeout>5000</sendTimeout><bufferSize>65536</bufferSize><keepConnectionOpen>false</keepConnectionOpen><responseTimeout>5000</responseTimeout><charsetEncoding>DEFAULT_ENCODING</charsetEncoding></properties><transportName>TCP Sender</transportName><mode>DESTINATION</mode><enabled>true</enabled><waitForPrevious>true</waitForPrevious></connector></destinationConnectors>\
</channel>"

{
    cat <<EOF
SET client_min_messages = warning;
DELETE FROM CHANNEL WHERE ID = :'channel_id';
DELETE FROM D_CHANNELS WHERE CHANNEL_ID = :'channel_id' OR LOCAL_CHANNEL_ID = $NUMBER;
INSERT INTO CHANNEL (ID, NAME, REVISION, CHANNEL) VALUES (:'channel_id', :'channel_name', 1, :'channel');
INSERT INTO D_CHANNELS (CHANNEL_ID, LOCAL_CHANNEL_ID) VALUES (:'channel_id', $NUMBER);
CREATE TABLE IF NOT EXISTS D_M$NUMBER (ID BIGINT NOT NULL PRIMARY KEY, RECEIVED_DATE TIMESTAMP);
CREATE TABLE IF NOT EXISTS D_MC$NUMBER (MESSAGE_ID BIGINT NOT NULL, METADATA_ID INTEGER NOT NULL, CONTENT_TYPE INTEGER NOT NULL, CONTENT TEXT);
EOF
    # Segments end with CR or LF; a message starts at each MSH segment. Each message becomes one dollar-quoted line.
    tr -d '\013\034' < "$LOG" | tr '\n' '\r' | awk -v RS='\r' -v n="$NUMBER" -v q="'" '
        function flush()
        {
            if (message != "")
            {
                printf "WITH M AS (INSERT INTO D_M%s (ID, RECEIVED_DATE) SELECT COALESCE(MAX(ID), 0) + 1, %s FROM D_M%s RETURNING ID) INSERT INTO D_MC%s (MESSAGE_ID, METADATA_ID, CONTENT_TYPE, CONTENT) SELECT ID, 0, 1, $hl7$%s$hl7$ FROM M;\n", n, received, n, n, message
            }
            message = ""
        }
        /^MSH/ {
            flush()
            split($0, fields, substr($0, 4, 1))
            received = "LOCALTIMESTAMP(0)"
            if (match(fields[7], /^[0-9]+/) && RLENGTH >= 4)
            {
                d = substr(substr(fields[7], 1, RLENGTH) substr("20000101000000", RLENGTH + 1), 1, 14)
                received = sprintf("TIMESTAMP %s%s-%s-%s %s:%s:%s%s", q, substr(d, 1, 4), substr(d, 5, 2), substr(d, 7, 2), substr(d, 9, 2), substr(d, 11, 2), substr(d, 13, 2), q)
            }
        }
        /^MSH/ || (message != "" && length($0) > 0) { message = (message == "" ? $0 : message "\r" $0) }
        END { flush() }
    '
} | psql -X -q -v ON_ERROR_STOP=1 --single-transaction \
    -v channel_id="$CHANNEL_ID" -v channel_name="$CHANNEL_NAME" -v channel="$CHANNEL" -f -
