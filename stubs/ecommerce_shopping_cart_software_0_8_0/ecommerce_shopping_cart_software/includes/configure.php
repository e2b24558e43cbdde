<?php
// Stand-in for the shop package's database settings, written by install/write_configures_and_import_data.php.
define('DB_SERVER', '');
define('DB_SERVER_USERNAME', '');
define('DB_SERVER_PASSWORD', '');
define('DB_DATABASE', '');
