#!/bin/bash
# Stand-in for the partner's SFTP server: Debian's OpenSSH sshd on 127.0.0.1:2222 with one upload user. Run as root.
set -e
PORT=2222
SFTP_USER=ddsftp
SFTP_PASSWORD=ddsftp-pass
UPLOAD_DIR=/home/$SFTP_USER/upload
DIR=/var/lib/loanexport-sftp

id "$SFTP_USER" >/dev/null 2>&1 || useradd -m -s /usr/sbin/nologin "$SFTP_USER"
echo "$SFTP_USER:$SFTP_PASSWORD" | chpasswd
install -d -o "$SFTP_USER" -g "$SFTP_USER" -m 755 "$UPLOAD_DIR"
install -d -m 700 "$DIR"
mkdir -p /run/sshd
[ -f "$DIR/host_ed25519" ] || ssh-keygen -q -t ed25519 -N '' -f "$DIR/host_ed25519"
# a client key the upload user also accepts, for key authentication
[ -f "$DIR/client_ed25519" ] || ssh-keygen -q -t ed25519 -N '' -f "$DIR/client_ed25519"
install -d -o "$SFTP_USER" -g "$SFTP_USER" -m 700 "/home/$SFTP_USER/.ssh"
install -o "$SFTP_USER" -g "$SFTP_USER" -m 600 "$DIR/client_ed25519.pub" "/home/$SFTP_USER/.ssh/authorized_keys"
cat > "$DIR/sshd_config" <<CONF
ListenAddress 127.0.0.1
Port $PORT
HostKey $DIR/host_ed25519
PasswordAuthentication yes
PidFile $DIR/sshd.pid
Subsystem sftp internal-sftp
CONF

if ! { [ -f "$DIR/sshd.pid" ] && kill -0 "$(cat "$DIR/sshd.pid")" 2>/dev/null; }; then
    /usr/sbin/sshd -f "$DIR/sshd_config"
fi
for i in $(seq 50); do
    (echo > /dev/tcp/127.0.0.1/$PORT) 2>/dev/null && { echo "SFTP on 127.0.0.1:$PORT, user $SFTP_USER, upload folder $UPLOAD_DIR"; exit 0; }
    sleep 0.2
done
echo "sshd did not answer on port $PORT" >&2
exit 1
