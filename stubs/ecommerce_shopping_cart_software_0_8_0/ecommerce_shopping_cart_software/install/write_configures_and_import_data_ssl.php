<?php
// Stand-in for the shop package's setup of the https site's copy: the same work, on this copy.
require __DIR__ . '/write_configures_and_import_data.php';
