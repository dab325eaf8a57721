// Starts the chart's server with the README's start command on free ports, and stops it by its
// process id.
const { spawn } = require('node:child_process');
const net = require('node:net');
const path = require('node:path');

function freePort() {
	return new Promise((resolve, reject) => {
		const probe = net.createServer();
		probe.on('error', reject);
		probe.listen(0, '127.0.0.1', () => {
			const { port } = probe.address();
			probe.close(() => resolve(port));
		});
	});
}

async function startServer() {
	const port = await freePort();
	const fastcgiPort = await freePort();
	const url = `http://127.0.0.1:${port}`;
	const child = spawn('bash', [path.join(__dirname, '../../start.sh')], {
		env: { ...process.env, PORT: String(port), FASTCGI_PORT: String(fastcgiPort) },
		stdio: ['ignore', 'ignore', 'inherit'],
	});
	const exited = new Promise((resolve) => child.once('exit', resolve));
	const stop = async () => {
		process.kill(child.pid, 'SIGTERM');
		await exited;
	};
	// The build and the page's first compile take a while.
	for (const deadline = Date.now() + 180000; Date.now() < deadline; ) {
		if (child.exitCode !== null) throw new Error(`start.sh exited with ${child.exitCode}`);
		try {
			if ((await fetch(`${url}/ChartPage.aspx`)).ok) return { url, stop };
		} catch (e) { /* not up yet */ }
		await new Promise((resolve) => setTimeout(resolve, 500));
	}
	await stop();
	throw new Error('the server did not answer in time');
}

module.exports = { startServer };
