// Stand-in for the SMTP server the game's feedback mail goes to (MailHelper): a small receiver on this machine, over
// the smtp-server package. It offers STARTTLS with the certificate beside this file (cert.pem, key.pem: .ci/run makes
// them), takes the login the client gives, and stores each message it receives, as it arrived, as <n>.eml in a folder.
// Usage: node receiver.js <port> <folder>. It prints "listening" once it takes connections.
const fs = require('fs');
const path = require('path');
const { SMTPServer } = require('smtp-server');

const [port, folder] = process.argv.slice(2);
let count = 0;

const server = new SMTPServer({
  key: fs.readFileSync(path.join(__dirname, 'key.pem')),
  cert: fs.readFileSync(path.join(__dirname, 'cert.pem')),
  // Mono's SmtpClient speaks TLS 1.0 only.
  minVersion: 'TLSv1',
  ciphers: 'DEFAULT@SECLEVEL=0',
  authMethods: ['PLAIN', 'LOGIN'],
  onAuth(auth, session, callback) {
    callback(null, { user: auth.username });
  },
  onData(stream, session, callback) {
    const file = path.join(folder, ++count + '.eml');
    stream.pipe(fs.createWriteStream(file)).on('finish', () => callback());
  },
});
// A failed handshake is reported here; without a handler it would end the process.
server.on('error', (err) => console.error(err.message));
server.listen(Number(port), '127.0.0.1', () => console.log('listening'));
