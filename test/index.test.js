// Tests of src/index.js, the script that 开始下载 runs, against a server on 127.0.0.1 that the test starts.
const test = require('node:test');
const assert = require('node:assert');
const http = require('node:http');
const fs = require('node:fs');
const os = require('node:os');
const path = require('node:path');
const { execFile } = require('node:child_process');

const text = 'hello 下载\n';
const binary = Buffer.from(Array.from({ length: 256 }, (_, i) => i));
let server, base;

test.before(() => new Promise(resolve => {
    server = http.createServer((req, res) => {
        const body = { '/a.txt': text, '/b.bin': binary }[req.url];
        res.statusCode = body === undefined ? 404 : 200;
        res.end(body);
    }).listen(0, '127.0.0.1', () => {
        base = 'http://127.0.0.1:' + server.address().port + '/';
        resolve();
    });
}));
test.after(() => server.close());

// Runs `node index.js URL1 URL2 ...` in a fresh folder, as MainWindow does in its own.
function run(...names) {
    const dir = fs.mkdtempSync(path.join(os.tmpdir(), 'runnode-'));
    const script = path.join(__dirname, '..', 'src', 'index.js');
    return new Promise(resolve => execFile(process.execPath, [script, ...names.map(name => base + name)], { cwd: dir },
        (error, stdout, stderr) => resolve({ dir, code: error ? error.code : 0, stderr })));
}

test('downloads each URL byte for byte into the working folder', async () => {
    const { dir, code } = await run('a.txt', 'b.bin');
    assert.strictEqual(code, 0);
    assert.strictEqual(fs.readFileSync(path.join(dir, 'a.txt'), 'utf8'), text);
    assert.deepStrictEqual(fs.readFileSync(path.join(dir, 'b.bin')), binary);
});

test('a 404 is reported with exit code 1 and saves no file, the other URL still downloads', async () => {
    const { dir, code, stderr } = await run('missing.txt', 'a.txt');
    assert.strictEqual(code, 1);
    assert.ok(stderr.includes(base + 'missing.txt'));
    assert.ok(!fs.existsSync(path.join(dir, 'missing.txt')));
    assert.strictEqual(fs.readFileSync(path.join(dir, 'a.txt'), 'utf8'), text);
});
