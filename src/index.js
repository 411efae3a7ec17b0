// Run by MainWindow as `node index.js <the text box's words>`: downloads each URL argument, one after
// another, into the current working folder, under the last segment of its path (index.html where that is empty).
const fs = require('fs');

async function main() {
    for (const arg of process.argv.slice(2)) {
        try {
            const url = new URL(arg);
            const response = await fetch(url);
            if (!response.ok) throw new Error('HTTP ' + response.status);
            const name = url.pathname.split('/').pop() || 'index.html';
            fs.writeFileSync(name, Buffer.from(await response.arrayBuffer()));
            console.log('saved ' + name);
        } catch (error) {
            // A failed URL saves no file; the others still download, and node exits with code 1.
            console.error('failed ' + arg + ': ' + error.message);
            process.exitCode = 1;
        }
    }
}

main();
